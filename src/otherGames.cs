/*
 * Fills the other-games menu with descriptions and a Spanish or English back/play label. On each
 * click it casts a ray from the CameraMenu camera and opens a store page chosen by the hit
 * object's name and the android flag.
 */
using UnityEngine;
	public class otherGames:MonoBehaviour{
	public TextMesh race;
	public TextMesh raceTitle;
	public  TextMesh alien;
	public  TextMesh hangman;
	public TextMesh dragons;
	public  TextMesh playText;
	GameObject mainMenu;
	Camera thisCam;
	public bool android = true;
	public virtual void Start () {
		mainMenu=GameObject.Find("MainMenu");
		// The title is only overwritten when android is set; otherwise the scene's text stays.
		if(android)raceTitle.text="Ace Box Race";
		race.text="Exciting Racing Game. Aboid obstacles\nand drive as far as you can";
		dragons.text="Incredible game to test your reflexes\nand habilities flying Dragons!!";
		alien.text="Magic wordls and crazy alien-plants.\nsolving puzzles and jumping arround";
		hangman.text="Test your vocabulary skills\nwith this amazing hangman";
		
		thisCam= GameObject.Find("CameraMenu").GetComponent(typeof(Camera)) as Camera;
		
		// Language 0 selects the Spanish label; any other value gives English.
		if(MainMenu.language==0)playText.text="Atras\nJugar";
		else playText.text="Back\nPlay";
	}
	
	public virtual void  Update (){
		if(Input.GetMouseButtonDown(0))checkClick();
		
	}
	public virtual void checkClick(){
		
		// Only objects with colliders can be hit; names other than the four checked, or a click on
		// empty space, do nothing.
		Ray ray = thisCam.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit =new RaycastHit();
		if(Physics.Raycast(ray,out hit)){
			if(hit.transform.name=="coche")
				if(android)
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.aceboxrace");
				else
					Application.OpenURL("http://itunes.apple.com/us/app/acerace/id000000001");
			if(hit.transform.name=="ninia")
				if(android)
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.alienplantplanet");
				else
					Application.OpenURL("http://itunes.apple.com/us/app/alien-plant-planet/id000000002");
			if(hit.transform.name=="ahorcado")
				if(android)
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hangman");
				else
					Application.OpenURL("http://itunes.apple.com/us/app/hangman-multi-language/id000000003");
			if(hit.transform.name=="dragons")
				if(android)
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dragons");
				else
					Application.OpenURL("http://itunes.apple.com/us/app/cat-escape/id000000004");
		}
	}
	
}
