using UnityEngine;
using System.Collections;
	/// <summary>
	/// Shows a short warning when an obstacle or wall enters this trigger, or makes the cat jump
	/// instead while powerUpEffect is 2 or more.
	/// </summary>
	public class ObjtDetector:MonoBehaviour{
	bool once;
	int warnings;
	Transform catRotation;
	public TextMesh textObst;
	
	
	public virtual void Start () {
		
		collider.isTrigger = true;
		textObst.text=string.Empty;
	}
	
	public virtual void OnTriggerEnter (Collider other){
		// The once flag suppresses repeat warnings for half a second after one is shown.
		if(other.gameObject.tag=="Obstacle"&&!once){
			if(CrashObj.powerUpEffect<2){
				textObst.text="!!";
				StartCoroutine(TextOut());
			}
			else
				StartCoroutine(Jump());
		}
		if(other.gameObject.tag=="Wall"&&!once){
			if(CrashObj.powerUpEffect<2){
				textObst.text="!?!";
				StartCoroutine(TextOut());
			}
			else
				StartCoroutine(Jump());
		}
	}
	
	/// <summary>
	/// The warning is blocked for 0.5 s, then stays visible another 0.7 s, 1.2 s in total; a
	/// later warning is left for its own TextOut to clear.
	/// </summary>
	public virtual IEnumerator TextOut(){
		once=true;
		int warning=++warnings;
		yield return new WaitForSeconds(0.5f);
		once=false;
		yield return new WaitForSeconds(0.7f);
		if(warning==warnings)
			textObst.text=string.Empty;
	}
	
	/// <summary>
	/// Jumps are requested through the static flag, which avance reads and clears when its jump
	/// ends.
	/// </summary>
	public virtual IEnumerator Jump(){
		if(CrashObj.powerUpEffect==2)
			yield return new WaitForSeconds(0.3f);
		avance.jump=true;
	}
	
}
