/*
 * Spawns scenery as this object passes DecoCreator triggers. Each trigger is switched off and gets
 * a house from one of five prefab palettes, sometimes a power-up, and with angulos a random z
 * tilt, while the next object named rotateWall is set to the negated previous tilt. Palette and
 * model picks avoid repeating the previous one, and spawned objects are destroyed after 12 s, or
 * 25 s for roofs.
 */
using UnityEngine;

public class decoCreator : MonoBehaviour {

 GameObject casa;
 GameObject house;
 
public static float angleZ;
public static float angleBuffer;
 GameObject powerUpObj;
 bool created;
 
public GameObject[]  grey;
 
public GameObject[]  purple;
 
public GameObject[]  orange;
 
public GameObject[]  cream;
 
public GameObject[]  kitchen;

public GameObject[] powerUp;
	
public bool angulos;
 GameObject wallAngle;
int buffer;
int buffer2;
int countDown;
int colorize;
int randomize;
	



	
	public virtual void Start (){
		house=grey[0];
		angleBuffer=0;
		countDown=Random.Range(3,7);
		colorize=Random.Range(0,5);
	}
	
	public virtual void OnTriggerEnter (Collider other){
		
		if(other.gameObject.tag=="DecoCreator"&&!created){
			created=true;
			other.collider.enabled=false;
			// A palette lasts until countDown drops below zero: starting at 3, four houses use it
			// and the fifth picks a new palette and a count of 1–5.
			if (countDown>=0){
				countDown--;
			}
				
			else{
				countDown=Random.Range(1,6);
				colorize=Random.Range(0,5);
				Buffer2();
			}
			
			if(colorize==0){
				randomize=Random.Range(0,grey.Length);
				Buffer();
				house=grey[randomize];
			}
			else if(colorize==1){
				randomize=Random.Range(0,purple.Length);
				Buffer();
				house=purple[randomize];
			}
			else if(colorize==2){
				randomize=Random.Range(0,orange.Length);
				Buffer();
				house=orange[randomize];
			}
			else if(colorize==3){
				randomize=Random.Range(0,cream.Length);
				Buffer();
				house=cream[randomize];
			}
			else if(colorize>=4){
				randomize=Random.Range(0,kitchen.Length);
				Buffer();
				house=kitchen[randomize];
			}
			
			
			
			casa=Instantiate(house,other.transform.position,Quaternion.identity) as GameObject;
			casa.tag="destroyOnCrash";
			// Values 10 and 11 out of 0–11 give a 1 in 6 chance, and only while
			// CrashObj.powerUpEffect is 0.
			if((Random.Range(0,12)>9)&&CrashObj.powerUpEffect==0){
				powerUpObj=Instantiate(powerUp[Random.Range(0,powerUp.Length)],other.transform.position,Quaternion.identity) as GameObject;
				Vector3 angles=powerUpObj.transform.eulerAngles;
				angles.z=angleZ;
				powerUpObj.transform.eulerAngles=angles;
			}
			if(angulos){
				angleZ+=Random.Range(-30,30);
				Vector3 angles=casa.transform.eulerAngles;
				angles.z=angleZ;
				casa.transform.eulerAngles=angles;
				
				AlignWalls();
			}
			if(house.name=="roofs") Destroy(casa,25);
			else Destroy(casa,12);
			Destroy(powerUpObj,12);
			created=false;
		}
		
		
		
	}
	
	public virtual void AlignWalls (){
		
		wallAngle=GameObject.Find("rotateWall");
		
		Vector3 angles=wallAngle.transform.eulerAngles;
		angles.z=angleBuffer;
		wallAngle.transform.eulerAngles=angles;
		
		// Renaming makes the next Find return a different rotateWall.
		wallAngle.name="changed";
		angleBuffer=-angleZ;
	}
	
	public virtual void Buffer (){
		// A repeated pick becomes 1 if it was 0 and 0 otherwise, e.g. 3 after 3 becomes 0.
		if(randomize==buffer)
			if(randomize<1)
				randomize=1;
			else
				randomize=0;
		
		buffer=randomize;
	}
	
	public virtual void Buffer2 (){
		if(colorize==buffer2)
			if(colorize<1)
				colorize=1;
			else
				colorize=0;
		
		buffer2=colorize;
	}
	
}
