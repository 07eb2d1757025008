/*
 * Drives one GUIText that shows the last score, the best score or the live distance, depending on
 * which flag is set. Start picks a font by flag and screen height and syncs the stored best score.
 * FixedUpdate refreshes the text from PlayerPrefs or, while the player has control, from the
 * carrier's x position. The result is written into the static score.
 */
using System;
using UnityEngine;

[Serializable]
public class pointsCounter : MonoBehaviour
{
    private GUIText gui;

    public Transform carrier;

    public Font font1;

    public Font fontHD;

    public Font fontInfo;

    public Font fontInfoHD;

    /// <summary>
    /// The flags are tested in the order scoreNew, bestScore, meterCounter, and the first one set
    /// decides the text.
    /// </summary>
    public bool meterCounter = false;

    public bool scoreNew = false;

    public bool bestScore = false;

    public float value1 = 0.02f;

    public float value2 = 0.2f;

    public static int score = 0;

    private int BestScr;

    public virtual void Start()
    {
        transform.position = new Vector3(0.5f, 0.5f, 22);
        gui = (GUIText)GetComponent(typeof(GUIText));
        gui.pixelOffset = new Vector2(Screen.width * value1, -Screen.height * value2);
        if (meterCounter)
        {
            if (Screen.height <= 320)
            {
                gui.guiText.font = font1;
            }
            else
            {
                gui.guiText.font = fontHD;
            }
        }
        if (!meterCounter)
        {
            if (Screen.height <= 320)
            {
                gui.guiText.font = fontInfo;
            }
            else
            {
                gui.guiText.font = fontInfoHD;
            }
        }
        BestScr = PlayerPrefs.GetInt("BestScr");
        score = PlayerPrefs.GetInt("score");
        // Raises the stored best when the stored last score equals or beats it.
        if (score >= BestScr)
        {
            PlayerPrefs.SetInt("BestScr", score);
        }
    }

    public virtual void FixedUpdate()
    {
        // The last and best score lines appear only on the start screen while no menu is open.
        if (scoreNew && StartText.readyToStart && !MenuObj.menuHere)
        {
            gui.pixelOffset = new Vector2(Screen.width * value1, -Screen.height * value2);
            score = PlayerPrefs.GetInt("score");
            gui.text = "your last score was " + score + " m";
        }
        else
        {
            if (bestScore && StartText.readyToStart && !MenuObj.menuHere)
            {
                gui.pixelOffset = new Vector2(Screen.width * value1, -Screen.height * value2);
                score = PlayerPrefs.GetInt("score");
                BestScr = PlayerPrefs.GetInt("BestScr");
                if (score >= BestScr)
                {
                    PlayerPrefs.SetInt("BestScr", score);
                }
                gui.text = "   and your best is " + PlayerPrefs.GetInt("BestScr") + " m";
            }
            else
            {
                if (meterCounter && ControllerNew.isControllable)
                {
                    gui.pixelOffset = new Vector2(Screen.width * value1, -Screen.height * value2);
                    // Distance is half the carrier's local x, truncated: x = 253.8 gives 126 m.
                    score = (int)(carrier.transform.localPosition.x * 0.5f);
                    gui.text = score + " m";
                }
                else
                {
                    gui.text = " ";
                }
            }
        }
    }
}
