/*
 * Shows the main menu's text in a GUIText, choosing the font and a vertical position scale from
 * the screen size and rewriting the text from MenuObj's static flags. Start sets an initial
 * layout, and FixedUpdate then recomputes the layout and text on every fixed step. While neither
 * about nor howTo is set, the text lists the menu entries with the current music and sound state;
 * about swaps in the credits, and howTo starts the HowTo coroutine. The once field keeps a second
 * HowTo coroutine from starting while one runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuInfo : MonoBehaviour
{
	private GUIText menuText;
	private bool once;
	
	public Font font1;
	public Font fontHD;
	public Font fontHDAnd;
	public Font font1A;
	public Font fontHDA;
	
	public float value1 = 0.2f;
	
	public float timeInfo = 2.5f;
	
	public virtual void  Start (){
		
		menuText = GetComponent(typeof(GUIText)) as GUIText;
		
		// Height wins before width, so only screens between 321 and 749 pixels tall reach the
		// 800-wide case.
		if (Screen.height <= 320){
			value1 = 0.00084f;
			guiText.font = font1;
		}
		
		else if (Screen.height >= 750) {
			value1 = 0.000335f;
			guiText.font = fontHD;
		}
		
		else if (Screen.width == 800) {
			value1 = 0.00084f;
			guiText.font = fontHDAnd;
		}
		
		else {
			value1 = 0.00055f;
			guiText.font = fontHD;
		}
		
		guiText.pixelOffset = new Vector2(Screen.width*0.5F, Screen.height*0.5F);
		
		menuText.text = "How to play \nAbout\nMusic On\nSounds On";
		
		// The y position is screen height times value1, for example 320 × 0.00084 = 0.2688.
		transform.position = new Vector3(0, Screen.height*value1, 0);
	}

	public virtual void  FixedUpdate (){
	
		// This uses value1 from the previous step, so a value changed below first applies on the
		// next fixed step.
		transform.position = new Vector3(0, Screen.height*value1, 0);
	
		// For 320-pixel screens this replaces Start's 0.00084 with 0.0012, moving y from 0.2688 to
		// 0.384.
		if(!MenuObj.about && !MenuObj.howTo){
			if (Screen.height <= 320){
				value1 = 0.0012f;
				guiText.font = font1;
			}
			
			else if (Screen.height >= 750) {
				value1 = 0.000335f;
				guiText.font = fontHD;
			}
			
			else if (Screen.height == 600){
				value1 = 0.00065f;
				guiText.font = fontHD;
			}
			
			else if (Screen.height == 480){
				value1 = 0.00084f;
				guiText.font = fontHDAnd;
			}
			
			else {
				value1 = 0.00055f;
				guiText.font = fontHD;
			}
			
			// The four branches cover every on/off pairing of music and sounds.
			if(MenuObj.music && MenuObj.sounds) menuText.text = "How to play \nAbout\nMusic On\nSounds On";
			else if(!MenuObj.music && !MenuObj.sounds) menuText.text = "How to play \nAbout\nMusic Off\nSounds Off";
			else if(!MenuObj.music && MenuObj.sounds) menuText.text = "How to play \nAbout\nMusic Off\nSounds On";
			else menuText.text = "How to play \nAbout\nMusic On\nSounds Off";
		}
		
		// once is set inside HowTo, so a sequence already running is not restarted.
		if(MenuObj.howTo && !once) StartCoroutine(HowTo());
		if(MenuObj.about){
		
			if (Screen.height <= 320) guiText.font = font1A;
			else guiText.font = fontHDA;
		
			menuText.text = "Concept-Modeling-Programing\nAlex Doe\n\nMusic\nhttp://music.example/people/composer\n\nThanks to my family and friends,\nand specially to Maria Roe,\nSam Doe, Paul Roe, Tom B\nLuis Poe";
		}
	}
	
	/// <summary>
	/// Shows three instructions for timeInfo seconds each, 7.5 s in total at the default 2.5; the
	/// leading newlines push each line down the screen.
	/// </summary>
	public virtual IEnumerator  HowTo (){
		once = true;
	
		if (Screen.height <= 320) guiText.font = font1A;
		else guiText.font = fontHDA;
		
		menuText.text = "\n\n\n\n\n\n\n\nAlign the device to keep\nthe cat centered";
		yield return new WaitForSeconds(timeInfo);
		
		menuText.text = "\n\n\n\n\n\n\n\nTilt forward and backward to\nmove the cat (normal mode)";
		yield return new WaitForSeconds(timeInfo);
		
		menuText.text = "\n\n\n\n\n\n\n\nTouch the screen to make\nthe cat jump";
		yield return new WaitForSeconds(timeInfo);
		
		// Clearing once here allows the sequence to start again if howTo is still set.
		once = false;
	}
}
