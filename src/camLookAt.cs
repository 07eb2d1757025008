/*
 * Moves a camera rig after a target object and, unless follow is set, also aims the main camera at
 * CamPointRay and shifts it up, down, left or right according to the target's z angle. On a crash
 * it puts everything back where Start found it.
 */
using UnityEngine;
using System.Collections;

public class camLookAt : MonoBehaviour {
	float cameraSpeed=0.03f;
	Transform target;
	Transform camFocus;
	
	public Transform  up;
	public Transform down;
	public Transform left;
	public Transform right;
	
	Camera MainCamera;
	Vector3 startPos;
	Vector3 camPos;
	Quaternion camRot;
	
	public bool follow;
	
	public virtual void Start () {
		startPos=transform.position;
		if(!follow){
			target=GameObject.Find("CamTarget").transform;
			
			camFocus=GameObject.Find("CamPointRay").transform;
			
			MainCamera=Camera.main;
			camPos=MainCamera.transform.position;
			camRot=MainCamera.transform.rotation;
		}
		else
			target=GameObject.Find("CamFocalPoint").transform;
	}

	
	public virtual void Update ()
	{
		
		if(avance.isControllable){
			if(CrashObj.powerUpEffect==3)
				transform.position=target.position;
			else
				transform.position= Vector3.Lerp(transform.position,target.position,cameraSpeed);
			if(!follow){
				MainCamera.transform.LookAt(camFocus);
	
				
				// Between 115° and 270° the camera drifts toward down's height, otherwise toward
				// up's; at exactly 0° neither branch runs.
				if(target.eulerAngles.z>115&&target.eulerAngles.z<270){
					float valY=Mathf.Lerp(MainCamera.transform.position.y,down.position.y,cameraSpeed);
					Vector3 posit=MainCamera.transform.position;
					posit.y=valY;
					MainCamera.transform.position=posit;
				}
				else if( target.eulerAngles.z>0 || target.eulerAngles.z>=270){
					float valY=Mathf.Lerp(MainCamera.transform.position.y,up.position.y,cameraSpeed);
					Vector3 posit=MainCamera.transform.position;
					posit.y=valY;
					MainCamera.transform.position=posit;
				}
				
				// X follows up below 55°, from 115° to 215° and from 300° on; 55–115° goes toward
				// left and 215–300° toward right.
				if((target.eulerAngles.z>115&&target.eulerAngles.z<215) || target.eulerAngles.z<55 || target.eulerAngles.z>=300){
					float valX=Mathf.Lerp(MainCamera.transform.position.x,up.position.x,cameraSpeed);
					Vector3 posit=MainCamera.transform.position;
					posit.x=valX;
					MainCamera.transform.position=posit;
				}
				else if(target.eulerAngles.z<215){
					float valX=Mathf.Lerp(MainCamera.transform.position.x,left.position.x,cameraSpeed);
					Vector3 posit=MainCamera.transform.position;
					posit.x=valX;
					MainCamera.transform.position=posit;
				}
				else{
					float valX=Mathf.Lerp(MainCamera.transform.position.x,right.position.x,cameraSpeed);
					Vector3 posit=MainCamera.transform.position;
					posit.x=valX;
					MainCamera.transform.position=posit;
				}
			}
		}
		
		// Every frame in which crashed stays true starts another Crash, so a reset lands 1.2 s
		// after each such frame.
		if(avance.crashed)
			StartCoroutine(Crash());
	}
	
	public virtual IEnumerator Crash (){
		yield return new WaitForSeconds(1.2f);
		transform.position=startPos;
		if(!follow){
			MainCamera.transform.position=camPos;
			MainCamera.transform.rotation=camRot;
		}
	}
}
