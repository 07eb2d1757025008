/*
 * Runs the start screen: a tap on this object, by touch raycast or mouse, plays Started. Started
 * records the device tilt, plays the chain, cat and dog animations and sounds, then sets
 * ControllerNew.isControllable. Crash runs at load and whenever ControllerNew.crashed is set. It
 * waits 2.1 s, then restores the idle dog, the solid collider, the start position and the START
 * label. The static readyToStart, also set by PauseHere, decides when a start tap is accepted.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class StartText : MonoBehaviour
{
    public GUIText textStart;

    public GameObject chainIm;

    public GameObject cat;

    public GameObject dog;

    public GameObject pauseBtn;

    private RaycastHit hit;

    public LayerMask mask = -1;

    /// <summary>
    /// Fractions of screen size for the label offset. At 480x320, 0.16 and -0.41 give (76.8,
    /// 131.2), because the y term is negated.
    /// </summary>
    public float value1 = 0.16f;

    public float value2 = -0.41f;

    private GameObject chainInst;

    public static bool readyToStart = false;

    public static float giroInicio = 0.5f;

    public Font font1;

    public Font fontHD;

    public AudioClip DogStartSound;

    public AudioClip DogIdleSound;

    public AudioClip CatSound;

    public GameObject dogRun;

    private GameObject dogRunObj;

    private bool checkOnce = false;

    public virtual IEnumerator Start()
    {
        StartCoroutine_Auto(Crash());
        dog.animation.CrossFade("chain", 0.4f);
        if (Screen.height <= 320)
        {
            textStart.guiText.font = font1;
        }
        else
        {
            textStart.guiText.font = fontHD;
        }
        // The label is placed and readyToStart is set only after 1 s, so taps in the first second
        // are ignored.
        yield return new WaitForSeconds(1);
        readyToStart = true;
        textStart.transform.localPosition = new Vector3(0.5f, 0.5f, 5);
        textStart.pixelOffset = new Vector2(Screen.width * value1, -Screen.height * value2);
    }

    public virtual void Update()
    {
        if (!ControllerNew.isControllable)
        {
            foreach (Touch touch in Input.touches)
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                // Only a hit on this object counts, and checkOnce stops the sequence from
                // restarting on each frame the finger stays down.
                if (Physics.Raycast(ray, out hit, 100, mask) && hit.collider.gameObject == gameObject && readyToStart && !checkOnce)
                {
                    StartCoroutine_Auto(Started());
                }
            }
        }
        if (ControllerNew.crashed)
        {
            StartCoroutine_Auto(Crash());
        }
        if (ControllerNew.isControllable || MenuObj.menuHere)
        {
            textStart.text = string.Empty;
        }
        else
        {
            if (!MenuObj.menuHere && readyToStart && !ControllerNew.isControllable)
            {
                textStart.text = "START";
            }
        }
    }

    public virtual void FixedUpdate()
    {
        if (MenuObj.sounds)
        {
            audio.volume = 0.3f;
        }
        else
        {
            audio.volume = 0;
        }
        if (ControllerNew.isControllable)
        {
            // The pause button is shown only while the player has control.
            pauseBtn.active = true;
        }
        else
        {
            pauseBtn.active = false;
        }
    }

    public virtual IEnumerator Started()
    {
        checkOnce = true;
        readyToStart = false;
        Vector3 position = transform.position;
        // Lifts this object to y = 50; Crash later puts it back at its fixed start position.
        position.y = 50;
        transform.position = position;
        textStart.text = string.Empty;
        // A tilt between -0.82 and 0.82 becomes the neutral reading; 0.9 is out of range, so -0.7
        // is used instead.
        if (Input.acceleration.x < 0.82f && Input.acceleration.x > -0.82f)
        {
            giroInicio = Input.acceleration.x;
        }
        else
        {
            giroInicio = -0.7f;
        }
        chainInst = (GameObject)Instantiate(chainIm, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
        cat.animation.CrossFade("start", 0.4f);
        audio.loop = false;
        audio.clip = DogStartSound;
        audio.Play();
        dog.animation.CrossFade("chain", 0.2f);
        collider.isTrigger = true;
        Destroy(chainInst, 1.5f);
        yield return new WaitForSeconds(1.3f);
        audio.loop = false;
        audio.clip = CatSound;
        audio.Play();
        yield return new WaitForSeconds(0.7f);
        ControllerNew.isControllable = true;
        // The running dog is created only on screens at least 330 px tall, the same test Crash
        // uses before destroying it.
        if (Screen.height >= 330)
        {
            dogRunObj = (GameObject)Instantiate(dogRun, dogRun.transform.position, dogRun.transform.rotation);
        }
        // checkOnce stays set for 2 s after control is granted.
        yield return new WaitForSeconds(2);
        checkOnce = false;
    }

    public virtual IEnumerator Crash()
    {
        yield return new WaitForSeconds(2.1f);
        if (Screen.height >= 330)
        {
            Destroy(dogRunObj);
        }
        collider.isTrigger = false;
        dog.animation.CrossFade("idle", 0.3f);
        audio.loop = true;
        audio.clip = DogIdleSound;
        audio.Play();
        transform.position = new Vector3(-0.38f, 1.674f, -3.533f);
        textStart.transform.localPosition = new Vector3(0.5f, 0.5f, 5);
        textStart.text = "START";
        textStart.pixelOffset = new Vector2(Screen.width * value1, -Screen.height * value2);
        checkOnce = false;
    }

    public virtual void OnMouseDown()
    {
        if (readyToStart)
        {
            StartCoroutine_Auto(Started());
        }
    }
}
