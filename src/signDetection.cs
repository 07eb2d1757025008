/*
 * Sets balancePoint.signUp while an object named FloorPoint is inside this trigger, and clears it
 * when that object leaves.
 */
using UnityEngine;

[System.Serializable]
public class signDetection : MonoBehaviour {
	
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name=="FloorPoint")balancePoint.signUp=true;
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.name=="FloorPoint")balancePoint.signUp=false;
	}
	
}
