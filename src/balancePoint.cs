/*
 * Turns device tilt into running speed. In each controllable frame it smooths the accelerometer
 * angle, tilts the level to match, and sets the shared static catSpeed from how far point has
 * drifted from refer, while raising the base speed as the score grows; avance, camTarget and
 * camLookAt read these statics.
 */
using UnityEngine;

public class balancePoint : MonoBehaviour {
	public static bool signUp;
	public static float inicialSpeed = 1.3f;
	public static float catSpeed = inicialSpeed;
	public static float dogSpeed = inicialSpeed;
	public static float incSpeed;
	
	public Transform point;
	public Transform refer;
	public float startSpeed=1.25f;
	public float maxSpeed=2.3f;
	public float minSpeed=0.3f;
	public float sensitivity=8.1f;
	
	public 	TextMesh diffText;
			float up;
			float rotay;
			int increase=12;
			
			
			
			Transform player;
			Transform levelObj;
			Transform playerObj;
			
			float smoothVelocity = 0.1f;
			float smooth2 = 0.1f;
	
	
	
	public virtual void Start () {
		
		up = Mathf.Atan2(Input.acceleration.y,Input.acceleration.x)*Mathf.Rad2Deg;
		
		
		inicialSpeed=startSpeed;
		catSpeed=dogSpeed=inicialSpeed;

		
		player=GameObject.Find("player").transform;
		levelObj=GameObject.Find("FloorLevel").transform;
		playerObj=GameObject.Find("PlayerLevel").transform;
	}
	
	public virtual void Update () {
		if(avance.isControllable){
			
			up = Mathf.Atan2(Input.acceleration.y,Input.acceleration.x)*Mathf.Rad2Deg;
			rotay =  Mathf.SmoothDampAngle(rotay,up,ref smoothVelocity, smooth2);
			
			if(Application.isEditor==false&&CrashObj.powerUpEffect!=3)
				BalancePoints();
			
			// Adds at most one 0.02 step per frame, each time score·10 reaches increase (12, 24,
			// …), until incSpeed reaches 1.2.
			if( MainMenu.score*10>=increase && incSpeed <1.2f){
				incSpeed+=0.02f;
				inicialSpeed+=0.02f;
				increase+=12;
			}
		}
	}
	
	public virtual void BalancePoints (){
		
		float distPoints;
			Vector3 levelAngles=levelObj.eulerAngles;
			levelAngles.z=rotay+90;
			levelObj.eulerAngles=levelAngles;
			
			Vector3 playerLevelAngles=playerObj.eulerAngles;
			playerLevelAngles.z=player.eulerAngles.z;
			playerObj.eulerAngles=playerLevelAngles;
		
		
			distPoints=Vector3.Distance(refer.position,point.position);
			diffText.text="difference: "+distPoints.ToString("F2");
			// Beyond a 0.03 dead zone, speed moves by distance·sensitivity in the direction signUp
			// gives, e.g. 0.1·8.1 on base 1.25 gives 2.06 or 0.44, before the clamp below.
			if(distPoints>0.03f){
				if( signUp)
					catSpeed=inicialSpeed+(distPoints*sensitivity);
				else
					catSpeed=inicialSpeed-(distPoints*sensitivity);
					
			}
			else{
				catSpeed=inicialSpeed;
			}
			
		if(catSpeed<minSpeed+incSpeed)
			catSpeed=minSpeed+incSpeed;
		else if(catSpeed>maxSpeed+incSpeed)
			catSpeed=maxSpeed+incSpeed;
	}
	
}
