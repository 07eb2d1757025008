/*
 * Each frame sizes and places this object's GUITexture as fractions of the screen; with valueX
 * 0.55 on a 480 px wide screen, the inset starts 264 px from the left.
 */
using System;
using UnityEngine;

[Serializable]
public class bannerpos : MonoBehaviour
{
    private GUITexture gui;

    public float valueX = 0.55f;

    public float valueY = 0.55f;

    public float valueWide = 0.55f;

    public float valueHeight = 0.55f;

    public virtual void start()
    {
        transform.position = new Vector3(0, 0, 0);
    }

    public virtual void Update()
    {
        gui = GetComponent(typeof(GUITexture)) as GUITexture;
        gui.pixelInset = new Rect(Screen.width * valueX, Screen.height * valueY, Screen.width * valueWide, Screen.height * valueHeight);
    }
}
