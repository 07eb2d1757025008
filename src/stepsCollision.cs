/*
 * Plays the steps clip on each collision while ControllerNew.isControllable holds, or loops it
 * from Start when onlyAudio is set. Each physics step sets the volume to volumeS or to 0,
 * following MenuObj.sounds.
 */
using System;
using UnityEngine;

[Serializable]
public class stepsCollision : MonoBehaviour
{
    public AudioClip steps;
    public float volumeS = 0.4f;
    public bool onlyAudio;

    public void Start()
    {
        audio.clip = steps;
        audio.loop = false;
        audio.volume = volumeS;
        if (onlyAudio)
        {
            audio.Play();
            audio.loop = true;
        }
    }

    public void OnCollisionEnter()
    {
        if (ControllerNew.isControllable && !onlyAudio)
        {
            audio.clip = steps;
            audio.Play();
        }
    }

    public void FixedUpdate()
    {
        if (MenuObj.sounds)
        {
            audio.volume = volumeS;
        }
        else
        {
            audio.volume = 0f;
        }
    }
}
