using UnityEngine;

/// <summary>
/// Power-up that decoCreator spawns: when the cat's collision sphere enters it while no effect is
/// on, it sets the effect (1 No Dog, 2 Invulnerable, 3 Super Speed) until the crash resets it.
/// </summary>
public class powerUpItem : MonoBehaviour {
	
	public int effect;
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag=="CatCollision" && CrashObj.powerUpEffect==0){
			CrashObj.powerUpEffect=effect;
			if(effect==2)GameObject.Find("CatShield").renderer.enabled=true;
			Destroy(gameObject);
		}
	}
	
}
