/*
 * Shows in the attached GUIText the average frame rate over each updateInterval.
 */
using System;
using UnityEngine;

[Serializable]
public class fps : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum = 0;

    private int frames = 0;

    private float timeleft;

    public virtual void Start()
    {
        // Without a GUIText the script disables itself, so Update never runs.
        if (!guiText)
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds this frame's rate, scaled by timeScale; frames of 0.02 s at scale 1 add 50 each, so
        // the shown average is 50.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0)
        {
            guiText.text = (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }
}
