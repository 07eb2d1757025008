/*
 * Each frame eases the material colour a deltaTime*speed fraction toward transparent white, fading
 * it out.
 */
using UnityEngine;

[System.Serializable]
public class fadeStar : MonoBehaviour {
	public float speed = 0.5f;
	
	void Update () {
		renderer.material.color = Color.Lerp (renderer.material.color, new Color (1, 1, 1, 0), Time.deltaTime*speed);
	}
}
