/*
 * Keeps one sound player. The first instance is stored in mInstance, and any later instance
 * destroys its own GameObject. Each play method plays one clip as a one-shot on this object's
 * AudioSource, which lets clips overlap, but only when ControllerScript.isSoundOn() reports that
 * sound is enabled.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour {
	static SoundEffectManager mInstance = null;
	public AudioClip puttSound;
	public AudioClip levelSuccessSound;
	public AudioClip levelFailedSound;
	public AudioClip RingSound;
	public AudioClip FinalRingSound;
	public AudioClip DeathSound;
	
	public static SoundEffectManager instance {
		
		get
		{
			
			return mInstance;
		}
	}

	public void Awake ()
	{
		if (mInstance == null) {
			mInstance = this;
		}
		else {
			Debug.Log("DESTROY");
			Destroy(this.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {

	}
	
	public  void playPuttSound(){
		if(ControllerScript.isSoundOn()){
			GetComponent<AudioSource>().PlayOneShot(puttSound);
		}
	}

	
	public  void playLevelSuccessSound(){
		if(ControllerScript.isSoundOn()){
			GetComponent<AudioSource>().PlayOneShot(levelSuccessSound);
		}
	}
	
	public  void playLevelFailedSound(){
		if(ControllerScript.isSoundOn()){
			GetComponent<AudioSource>().PlayOneShot(levelFailedSound);
		}
	}
	public  void PlayRingSound(){
		if(ControllerScript.isSoundOn()){
			GetComponent<AudioSource>().PlayOneShot(RingSound);
		}
	}
	public  void PlayFinalRingSound(){
		if(ControllerScript.isSoundOn()){
			GetComponent<AudioSource>().PlayOneShot(FinalRingSound);
		}
	}
	public  void PlayDeathSound(){
		if(ControllerScript.isSoundOn()){
			GetComponent<AudioSource>().PlayOneShot(DeathSound);
		}
	}
}
