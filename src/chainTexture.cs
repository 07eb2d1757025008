/*
 * Keeps this GUITexture's pixel inset a fixed fraction of the screen, recomputed each frame. Start
 * centres the object and caches the component that Update uses.
 */
using System;
using UnityEngine;

[Serializable]
public class chainTexture : MonoBehaviour
{
    private GUITexture chain;

    public float valueX = 0.55f;

    public float valueY = 0.55f;

    public float valueWide = 0.55f;

    public float valueHeight = 0.55f;

    public virtual void Start()
    {
        transform.position = new Vector3(0.5f, 0.5f, 0);
        chain = GetComponent(typeof(GUITexture)) as GUITexture;
    }

    public virtual void Update()
    {
        chain.guiTexture.pixelInset = new Rect(Screen.width * valueX, Screen.height * valueY, Screen.width * valueWide, Screen.height * valueHeight);
    }
}
