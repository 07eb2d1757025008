/*
 * Handles touches on the main menu and shares the menu state through static flags that MenuInfo
 * reads. Start resets those flags, then waits before setting wait so buttons respond. While wait
 * is set, Update starts a coroutine every frame that casts a ray from each touch and acts on the
 * name of the object hit. The music and sound toggles share a 0.3 s cooldown through once. When
 * menuHere is cleared, Update calls Return, which sets StartText.readyToStart and destroys this
 * object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuObj : MonoBehaviour
{
	public GameObject howToObj;
	
	public static bool music = true;
	public static bool sounds = true;
	
	public static bool menuHere;
	public static bool about;
	public static bool howTo;
	
	private bool once;
	
	public float timeInfo = 2.5f;
	
	private GameObject HowToObj;
	
	private bool wait;
	
	public virtual IEnumerator Start (){
		StartText.readyToStart = false;
		about = false;
		menuHere = true;
		howTo = false;
		yield return new WaitForSeconds(0.5f); //Esperando para que no haya lag al presionar y cargar texturas de HowTo
		wait = true;
	}
	
	public virtual void  Update (){
		if(!menuHere) Return();
	
		// A new coroutine starts on every frame, each reading touches 0.1 s later.
		if(wait) StartCoroutine(checkForButtons());
	}
	
	public virtual IEnumerator checkForButtons (){
		yield return new WaitForSeconds(0.1f);
	
		foreach(Touch t in Input.touches)
		{
			Ray ray = Camera.main.ScreenPointToRay (t.position);
			RaycastHit hit;
			// Rays reach 200 units; taps are ignored while the about or how-to view is up.
			if ( Physics.Raycast (ray, out hit, 200) && menuHere && !about && !howTo ){
				if(hit.transform.name=="HowToPlay") StartCoroutine(HowToPlay());
				if(hit.transform.name=="About") StartCoroutine(About());
				if(hit.transform.name=="MusicOn" && !once) StartCoroutine(Music());
				if(hit.transform.name=="SoundsOn" && !once) StartCoroutine(Sounds());
				if(hit.transform.name=="Out" && !once){
					menuHere = false;
					howTo = false;
					about = false;
					once = false;
					Destroy(gameObject);
				}
			}
		}
	}
	
	public virtual void  Return (){
		StartText.readyToStart = true;
		menuHere = false;
		wait = false;
		Destroy(gameObject);
	}
	
	public virtual IEnumerator  Music (){
		once = true;
		// Each tap turns music off if it is on and on if it is off.
		if (music) music = false;
		else music = true;
		// The cooldown keeps a held touch from flipping the setting again on the next frames.
		yield return new WaitForSeconds(0.3f);
		once = false;
	}
	
	public virtual IEnumerator  Sounds (){
		once = true;
		if (sounds) sounds = false;
		else sounds = true;
		yield return new WaitForSeconds(0.3f);
		once = false;
	}
	
	public virtual IEnumerator  About (){
		yield return new WaitForSeconds(0.3f);
		// Only Start and the Out button reset about to false.
		about = true;
	}
	
	public virtual IEnumerator  HowToPlay (){
		howTo = true;
		HowToObj = (GameObject)Instantiate(howToObj, howToObj.transform.position, howToObj.transform.rotation);
		HowToObj.animation.Play("idle");
		yield return new WaitForSeconds(timeInfo);
		
		HowToObj.animation.Play("idle0");
		yield return new WaitForSeconds(timeInfo);
		
		HowToObj.animation.Play("idle01");
		yield return new WaitForSeconds(timeInfo);
		
		DestroyObject(HowToObj);
		// Clearing howTo makes menu taps work again and lets MenuInfo show the menu text.
		howTo = false;
	}
}
