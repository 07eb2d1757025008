/*
 * Keeps a shared static flag set while the player is inside this trigger, with entry and exit
 * sounds.
 */
using UnityEngine;

[System.Serializable]
public class dogFollower : MonoBehaviour {
	
	static public bool dogIn;
	public AudioClip dogInAudio;
	public AudioClip dogOutAudio;
	
	void OnTriggerEnter(Collider other) {
		// Entry counts only while powerUpEffect is zero, but exit clears the flag whatever its
		// value.
		if(other.gameObject.tag=="Player" && CrashObj.powerUpEffect==0){
			dogIn=true;
			if(MainMenu.fx)audio.PlayOneShot(dogInAudio);
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag=="Player"){
			audio.Stop();
			dogIn=false;
			if(MainMenu.fx && avance.isControllable) audio.PlayOneShot(dogOutAudio);
		}
	}
	
}
