/*
 * Runs a timed tutorial in Spanish when MainMenu.language is 0 and in English otherwise, showing
 * three instruction texts in turn with an animation played before each of the last two.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tutorial : MonoBehaviour {
	public TextMesh textTut;
	public TextMesh atrasText;
	public float tiempoEspera = 2.5f;
	public GameObject animObject;
	
	void Start () {
		if(MainMenu.language==0)StartCoroutine(TextoTutorialSp());
		else StartCoroutine(TextoTutorial());
	}
	
	IEnumerator TextoTutorialSp() {
		// The run of spaces places the two labels far apart within one TextMesh.
		atrasText.text="Atras                                      Jugar";
		textTut.text="Manten el suelo del juego alineado\ncon el suelo de tu habitacion";
		// Each step waits tiempoEspera seconds, so with the default 2.5 the final text appears
		// after five seconds.
		yield return new WaitForSeconds (tiempoEspera);
		animObject.animation.Play("idle0");
		
		textTut.text="Inclina el dispositivo atras alante para\nmover el gato a los lados(solo dificil)";
		yield return new WaitForSeconds (tiempoEspera);
		animObject.animation.Play("idle01");
		textTut.text="Toca la pantalla para saltar";
		
	}
	
	IEnumerator TextoTutorial() {
		atrasText.text=" Back                                        Play";
		textTut.text="keep the floor in the game aligned\nwith your room floor";
		yield return new WaitForSeconds (tiempoEspera);
		animObject.animation.Play("idle0");
		
		textTut.text="tilt forward/backward the mobile\nto go side to side(hard mode only)";
		yield return new WaitForSeconds (tiempoEspera);
		animObject.animation.Play("idle01");
		// The last text stays shown, since the coroutine ends without clearing it.
		textTut.text="Touch the screen to jump\nthis help to avoid obstacles";
	}
}
