/*
 * Reacts to triggers this object enters, choosing an action by the other collider's tag. Each
 * action changes the shared GameConstants state or values on PlayerController.Share, and shows or
 * hides HUD objects. A "Game" trigger starts the level 1 jump tutorial or, on later levels, the
 * turn sequence. "PerfectJump" and "Hurdle" triggers raise or lower the player's stamina and speed
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollisionDetector : MonoBehaviour {

    private CapsuleCollider capusleCollider;
    private float capusleRadius;

    void Start () {
		capusleCollider = GetComponent<CapsuleCollider>();
		capusleRadius = GetComponent<CapsuleCollider>().radius;
	}
	
	void Update () {
	}

    private void OnTriggerEnter(Collider other)
    {


        // Tags are compared exactly, so a collider with any other tag, or untagged, falls through
        // to default and changes nothing.
        switch (other.tag)
        {
            case "Game":
               

                // Both branches move the state away from STRIGHTMOVE, so touching another "Game"
                // trigger afterwards does nothing until something sets that state again.
                if( GameConstants.state == GameConstants.GameState.STRIGHTMOVE) {

                    if (GameConstants.LevelNumber == 1)
                    {
                        GameConstants.state = GameConstants.GameState.TUTORIAL;
                        // A time scale of zero also freezes WaitForSeconds, so any running
                        // coroutine here stays paused until the time scale is raised again.
                        Time.timeScale = 0f;
                        HudManager.Share.JumpInstruction.SetActive(true);
                    }
                    else {
                        PlayerController.Share.AnimatorPlayer.enabled = false;
                        tutorialMenu.Share.TurnSign.SetActive(true);
                        Debug.Log("/////LevelNo" + GameConstants.LevelNumber);
                        GameConstants.state = GameConstants.GameState.TURN;
                    }
                }
                break;

            case "PerfectJump":
                    // Adds a flat 0.04 with no cap in this method, for example 0.5 becomes 0.54.
                    PlayerController.Share.stamina += .04f;
                    HudManager.Share.ExcelntLable.SetActive(true);
                    // The coroutine is started by its name as a string, so it must match the
                    // method name exactly.
                    StartCoroutine("ExcelntLable");
                    Debug.Log("DetectCollide*...................**********************************PerfectJump");
                    // Deactivating the trigger object stops the same pickup from being counted
                    // again.
                    other.gameObject.SetActive(false);
                    StartCoroutine("Delay");
                break;
            case "Hurdle":
                    PlayerController.Share.accerlation -= .4f;
                    Debug.Log("DetectCollide*...................**********************************Hurdle");
                // Costs 0.09 stamina but never takes it below the minimum; with a minimum of 0.1,
                // 0.15 becomes 0.1.
                if (PlayerController.Share.stamina > PlayerController.Share.minStamina)
                {
                    PlayerController.Share.stamina = Mathf.Max (PlayerController.Share.stamina - .09f, PlayerController.Share.minStamina);
                }
                // Expects the hurdle to have at least one child object; GetChild(0) throws if it
                // has none.
                other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    StartCoroutine("Delay");
                break;
            default: break;
        }
    }

    IEnumerator ExcelntLable()
    {
        yield return new WaitForSeconds(2f);
        HudManager.Share.ExcelntLable.SetActive(false);
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(3f);
    }
   

}
