/*
 * Moves a marker along the ground like the runner, at the base speed, or in the doggy variant at
 * dogSpeed while following CamTarget. It starts only once avance.cameraStart is set. The plain
 * variant raises avance.crashed when the runner falls too far behind, and the doggy variant tunes
 * dogSpeed from its gap.
 */
using UnityEngine;
using System.Collections;

public class camTarget : MonoBehaviour {

	Transform player;

	 RaycastHit hit;
	 Ray ray;
	float dist;
	Vector3 startPos;
	bool off;
	
	public Transform rayPosition;
	
	public bool decocre;
	public bool doggy;
	

	public virtual void Start () {
		if(doggy)
			player=GameObject.Find("CamTarget").transform;
		else
			player=GameObject.Find("player").transform;
		startPos=transform.position;
	}
	
	
	public virtual void  Update (){
		
		ray = new Ray(rayPosition.position,transform.up*-1);
		
		Quaternion groundRotation=Quaternion.identity;
		if(avance.cameraStart){
			if(Physics.Raycast(ray,out hit,4))
				groundRotation=Quaternion.FromToRotation(Vector3.up,hit.normal);
			if(hit.distance<0.4f&&hit.distance>0.33f){
				float valy=Mathf.Lerp(transform.position.y,hit.point.y,0.4f);
				Vector3 positio=transform.position;
				positio.y=valy;
				transform.position=positio;
			}
				
			transform.localRotation=groundRotation;
			if(doggy){
				transform.Translate(balancePoint.dogSpeed*Time.deltaTime,0,0);
				DogStable();
			}
			else{
				transform.Translate(balancePoint.inicialSpeed*Time.deltaTime,0,0);
				if(!decocre)
					TooFarRestart();
			}
			
		
			
			
		}
		if(avance.crashed)
			StartCoroutine(Crash());
	}
	
	public virtual void TooFarRestart (){
		// Scaled by fixedDeltaTime 0.04, the 0.093 limit means a gap of more than about 2.3 units
		// ends the run.
		dist=Vector3.Distance(transform.position,player.position)*Time.fixedDeltaTime;
		if(dist>0.093f)
			avance.crashed=true;
	}
	
	public virtual IEnumerator Crash (){
		yield return new WaitForSeconds(1.2f);
		transform.position=startPos;
	}
	
	public virtual void DogStable (){
		// Outside dogFollower.dogIn it keeps the base speed beyond 3 units (0.12/0.04) and slows
		// by 0.25 when closer; inside it speeds up by 0.25.
		dist=Vector3.Distance(transform.position,player.position)*Time.fixedDeltaTime;
		if(!dogFollower.dogIn){
			if(dist>0.12f)
				balancePoint.dogSpeed=balancePoint.inicialSpeed;
			else{
				
				print("voy fuera");
				balancePoint.dogSpeed=balancePoint.inicialSpeed-0.25f;
			}
		}
		else{
			if(dogFollower.dogIn)
				balancePoint.dogSpeed=balancePoint.inicialSpeed+0.25f;
		}
	}
	
}
