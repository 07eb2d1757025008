/*
 * Drives the runner. While isControllable is set, each frame tilts it to the ground found below
 * rayPosition, starts jumps, picks walk or run, on difficulty 3 steps and glides the model between
 * three z targets, and moves it along local x at balancePoint.catSpeed. Its static flags are
 * shared: ObjtDetector raises jump, camLookAt and camTarget act on crashed, and camTarget waits on
 * cameraStart.
 */
using UnityEngine;
using System.Collections;

public class avance : MonoBehaviour {

	public static bool isControllable;
	public static bool crashed;
	public static bool jump;
	public static bool cameraStart;
	 RaycastHit hit;
	 Ray ray;
	
	bool isJumping;
	GameObject catAnimation;
	GameObject catRotation;
	Vector3 startPos;
	int dificulty;
	/// <summary>
	/// Target lane: 1, 0 or -1.
	/// </summary>
	int middle;
	/// <summary>
	/// Set while a ControlSides coroutine waits, so the lane changes at most once per 0.28 s.
	/// </summary>
	bool controlPause;
	
	public Transform rayPosition;
	public bool collisionOn;
	
	public AudioClip jumpAudio;

	public virtual void  Awake (){
		
      useGUILayout = false;
		// 0.04 s gives 25 physics steps a second; camTarget scales its distance limits by this
		// value, so changing it moves those thresholds.
		Time.fixedDeltaTime=0.04f;
		 
	}
	
	public virtual void Start () {
	
		catAnimation=GameObject.Find("CatAnim");
		catAnimation.animation.Play("idle");
		catRotation=GameObject.Find("catRotation");
		startPos=transform.position;
		if(collisionOn)
			ActivateCollisions();
		
		ControlDificulty();
	}
	
	public virtual void  Update (){
		ray = new Ray(rayPosition.position,transform.up*-1);
		Quaternion groundRotation=Quaternion.identity;
		
		if(isControllable){
			// With no ground within 4 units groundRotation stays the identity, so the runner stands
			// upright.
			if(Physics.Raycast(ray,out hit,4))
				groundRotation=Quaternion.FromToRotation(Vector3.up,hit.normal);
			transform.localRotation=groundRotation;
			
			if(Input.GetMouseButtonDown(0)||jump)
				if(!isJumping)
					StartCoroutine(Jump());
			
			
			ControlAnimations();
			if(dificulty==3){
				MoveSides();
				if(!controlPause)
					StartCoroutine(ControlSides());
			}
			// Height is eased 40% of the way to the hit point only when the ground is 0.175 to
			// 0.195 units below rayPosition, e.g. y 1.0 with the hit at 0.8 becomes 0.92; outside
			// that band y is left alone.
			if(hit.distance<0.195f&&hit.distance>0.175f){
				float valy=Mathf.Lerp(transform.position.y,hit.point.y,0.4f);
				Vector3 positio=transform.position;
				positio.y=valy;
				transform.position=positio;
			}
			
			if(Application.isEditor){
				float xMove=Input.GetAxis("Horizontal");
				transform.Translate((balancePoint.inicialSpeed+xMove)*Time.deltaTime,0,0);
			}
			else
				transform.Translate(balancePoint.catSpeed*Time.deltaTime,0,0);
		}
		
		
		
	}
	
	/// <summary>
	/// Waits for the length of the Animation component's default clip, then clears isJumping and
	/// the shared jump flag so a new jump can start.
	/// </summary>
	public virtual IEnumerator Jump(){
		isJumping=true;
		if(MainMenu.fx)
			audio.PlayOneShot(jumpAudio);
		catAnimation.animation.CrossFade("jump",0.1f);
		yield return new WaitForSeconds(catAnimation.animation.clip.length);
		isJumping=false;
		jump=false;
	}
	
	public virtual void ControlDificulty (){
		// A missing key reads as 0; only the value 3 turns on lane switching.
		dificulty=PlayerPrefs.GetInt("dificulty");
	}
	
	public virtual void ControlAnimations (){
		float multiSpeed=0.35f;
		if(balancePoint.catSpeed!=0){
			if(!isJumping){
				// The incSpeed terms cancel, so this picks run when catSpeed is at least
				// inicialSpeed and walk below it.
				if(balancePoint.catSpeed+balancePoint.incSpeed>=balancePoint.inicialSpeed+balancePoint.incSpeed)
					catAnimation.animation.CrossFade("run",0.3f);
				else
					catAnimation.animation.CrossFade("walk",0.4f);
			}
		
		}
		// Playback speed changes by 0.35 per unit of catSpeed above the base, e.g. catSpeed 2.3 on
		// base 1.3 gives 1.35; it is set even at catSpeed 0, giving 0.545 on base 1.3.
		catAnimation.animation["walk"].speed=1+(balancePoint.catSpeed-balancePoint.inicialSpeed)*multiSpeed;
		catAnimation.animation["run"].speed=1+(balancePoint.catSpeed-balancePoint.inicialSpeed)*multiSpeed;
	}
	
	public virtual IEnumerator ControlSides (){
		
			
		controlPause=true;
		// Up input (vertical axis positive or acceleration z below -0.84) and down input (axis
		// negative or z above -0.55) each move middle one step; the checks are ordered so -1 goes
		// to 0 and not on to 1 in the same call.
		if(Input.GetAxis("Vertical")>0||Input.acceleration.z<-0.84f)
			if(middle==0)
				middle=1;
		if(Input.GetAxis("Vertical")>0||Input.acceleration.z<-0.84f)
			if(middle==-1)
				middle=0;
		if(Input.GetAxis("Vertical")<0||Input.acceleration.z>-0.55f)
			if(middle==0)
				middle=-1;
		if(Input.GetAxis("Vertical")<0||Input.acceleration.z>-0.55f)
			if(middle==1)
				middle=0;
		yield return new WaitForSeconds(0.28f);
		controlPause=false;
	}
	
	public virtual void MoveSides (){
		// Each frame closes 12·deltaTime of the z gap, e.g. 0.2 at 60 fps, taking 0.6 toward 1.2
		// to 0.72 in the first frame.
		float velocity=12;
		// Only the y component of a slerp toward -45°, 45° or 0° about up is copied into
		// localRotation, so the model yaws while far from its target z and eases straight once
		// past the thresholds.
		if(middle==1){
			float valz=Mathf.Lerp(catRotation.transform.position.z,1.2f,Time.deltaTime*velocity);
			Vector3 positio=catRotation.transform.position;
			positio.z=valz;
			catRotation.transform.position=positio;
			if(catRotation.transform.position.z<0.9f){
				float valy=Quaternion.Slerp(catRotation.transform.rotation,Quaternion.AngleAxis (-45,Vector3.up),velocity*Time.deltaTime).y;
				Quaternion rotatio=catRotation.transform.localRotation;
				rotatio.y=valy;
				catRotation.transform.localRotation=rotatio;
			}
			else{
				float valy=Quaternion.Slerp(catRotation.transform.rotation,Quaternion.AngleAxis (0,Vector3.up),velocity*Time.deltaTime).y;
				Quaternion rotatio=catRotation.transform.localRotation;
				rotatio.y=valy;
				catRotation.transform.localRotation=rotatio;
			}
		}
		if(middle==-1){
			float valz=Mathf.Lerp(catRotation.transform.position.z,0.15f,Time.deltaTime*velocity);
			Vector3 positio=catRotation.transform.position;
			positio.z=valz;
			catRotation.transform.position=positio;
			if(catRotation.transform.position.z>0.4f){
				float valy=Quaternion.Slerp(catRotation.transform.rotation,Quaternion.AngleAxis (45,Vector3.up),velocity*Time.deltaTime).y;
				Quaternion rotatio=catRotation.transform.localRotation;
				rotatio.y=valy;
				catRotation.transform.localRotation=rotatio;
			}
			else{
				float valy=Quaternion.Slerp(catRotation.transform.rotation,Quaternion.AngleAxis (0,Vector3.up),velocity*Time.deltaTime).y;
				Quaternion rotatio=catRotation.transform.localRotation;
				rotatio.y=valy;
				catRotation.transform.localRotation=rotatio;
			}
		}
		if(middle==0){
			float valz=Mathf.Lerp(catRotation.transform.position.z,0.6f,Time.deltaTime*velocity);
			Vector3 positio=catRotation.transform.position;
			positio.z=valz;
			catRotation.transform.position=positio;
			if(catRotation.transform.position.z<0.4f){
				float valy=Quaternion.Slerp(catRotation.transform.rotation,Quaternion.AngleAxis (-45,Vector3.up),velocity*Time.deltaTime).y;
				Quaternion rotatio=catRotation.transform.localRotation;
				rotatio.y=valy;
				catRotation.transform.localRotation=rotatio;
			}
			else if(catRotation.transform.position.z>0.8f){
				float valy=Quaternion.Slerp(catRotation.transform.rotation,Quaternion.AngleAxis (45,Vector3.up),velocity*Time.deltaTime).y;
				Quaternion rotatio=catRotation.transform.localRotation;
				rotatio.y=valy;
				catRotation.transform.localRotation=rotatio;
			}
			else{
				float valy=Quaternion.Slerp(catRotation.transform.rotation,Quaternion.AngleAxis (0,Vector3.up),velocity*Time.deltaTime).y;
				Quaternion rotatio=catRotation.transform.localRotation;
				rotatio.y=valy;
				catRotation.transform.localRotation=rotatio;
			}
		}
	}
	
	public virtual void ActivateCollisions (){
		GameObject cat=GameObject.Find("Bip01 Spine3");
		// Layer 2 is Unity's built-in Ignore Raycast layer, so the downward ground rays pass
		// through this collider.
		cat.layer=2;
		cat.AddComponent("SphereCollider");
		cat.AddComponent("Rigidbody");
		cat.rigidbody.useGravity=false;
		cat.rigidbody.isKinematic=true;
		cat.collider.isTrigger=true;
		(cat.collider as SphereCollider).radius=0.065f;
		cat.tag="CatCollision";
		
	}
}
