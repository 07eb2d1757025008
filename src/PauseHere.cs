/*
 * Turns taps on scene buttons into pause, info-menu, quit and difficulty actions. Update raycasts
 * each new touch and picks a coroutine by the name of the object hit. ToPause and ToInfo create a
 * menu object in buttonsGeo and set once. After a delay they set pauseHere or menuHere, and then
 * the next touch calls Resume or ResumeInfo to destroy that object. Gating relies on static flags
 * shared with StartText, MenuObj and ControllerNew.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PauseHere : MonoBehaviour
{
    public GameObject pause1;

    public GameObject infoMenu;

    public bool info = false;

    public GameObject Easy;

    /// <summary>
    /// The value -1 sets every bit, so by default the raycast can hit every layer.
    /// </summary>
    public LayerMask mask = -1;

    private Camera cam;

    private GameObject myCamera;

    private bool pauseHere = false;

    /// <summary>
    /// Set by ToPause or ToInfo and cleared by Resume or ResumeInfo, so a second tap cannot create
    /// another menu object while one is open.
    /// </summary>
    private bool once = false;

    private GameObject buttonsGeo;

    private bool menuHere = false;

    /// <summary>
    /// Blocks more difficulty toggles until the 0.3 s wait in Dificulty ends, so one tap toggles
    /// once.
    /// </summary>
    private bool espera = false;

    public virtual void Start()
    {
        // A missing key reads as 0, so the first run is in easy mode with the unshifted texture.
        if (PlayerPrefs.GetInt("easy") == 1)
        {
            catRotation.easy = false;
            Easy.renderer.material.mainTextureOffset = new Vector2(0, -0.47f);
        }
        if (PlayerPrefs.GetInt("easy") == 0)
        {
            catRotation.easy = true;
            Easy.renderer.material.mainTextureOffset = new Vector2(0, 0);
        }
        myCamera = GameObject.FindWithTag("MainCamera");
        if (!info)
        {
            transform.parent = myCamera.transform;
        }
        cam = myCamera.GetComponent(typeof(Camera)) as Camera;
    }

    public virtual void Update()
    {
        if (!pauseHere)
        {
            foreach (Touch touch in Input.touches)
            {
                Ray ray = cam.ScreenPointToRay(touch.position);
                RaycastHit hit = new RaycastHit();
                // Only the Began phase counts, so a finger held down fires each action once.
                if (touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hit, 100, mask))
                {
                    if (hit.transform.name == "info" && StartText.readyToStart)
                    {
                        StartCoroutine_Auto(ToInfo());
                    }
                    if (hit.transform.name == "Pause" && !MenuObj.menuHere)
                    {
                        StartCoroutine_Auto(ToPause());
                    }
                    if (hit.transform.name == "exit" && !MenuObj.menuHere && StartText.readyToStart)
                    {
                        Application.Quit();
                    }
                    if (hit.transform.name == "easy" && !MenuObj.menuHere && StartText.readyToStart && !espera && info)
                    {
                        espera = true;
                        StartCoroutine_Auto(Dificulty());
                    }
                }
            }
        }
        // Any touch closes an open pause or info menu. pauseHere and menuHere are set only after
        // the delays in the opening coroutines, so the tap that opened a menu does not close it at
        // once.
        if (Input.touchCount >= 1)
        {
            if (pauseHere)
            {
                Resume();
            }
            if (!MenuObj.menuHere || MenuObj.about)
            {
                if (menuHere)
                {
                    StartCoroutine_Auto(ResumeInfo());
                }
            }
        }
    }

    /// <summary>
    /// Flips the stored "easy" value, catRotation.easy and the button texture together, then clears
    /// espera after 0.3 s so the next tap is accepted.
    /// </summary>
    public virtual IEnumerator Dificulty()
    {
        if (PlayerPrefs.GetInt("easy") == 0)
        {
            catRotation.easy = false;
            Easy.renderer.material.mainTextureOffset = new Vector2(0, -0.47f);
            PlayerPrefs.SetInt("easy", 1);
            yield return new WaitForSeconds(0.3f);
            espera = false;
        }
        else
        {
            catRotation.easy = true;
            Easy.renderer.material.mainTextureOffset = new Vector2(0, 0);
            PlayerPrefs.SetInt("easy", 0);
            yield return new WaitForSeconds(0.3f);
            espera = false;
        }
    }

    public virtual IEnumerator ToPause()
    {
        if (!once)
        {
            once = true;
            AudioListener.volume = 0;
            RenderSettings.ambientLight = new Color(0.35f, 0.35f, 0.35f);
            buttonsGeo = Instantiate(pause1, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            ControllerNew.isControllable = false;
            Time.timeScale = 0.0001f;
            // WaitForSeconds counts scaled time, so at timeScale 0.0001 this 0.00005 s wait lasts
            // about 0.5 real seconds before a touch can resume.
            yield return new WaitForSeconds(0.00005f);
            pauseHere = true;
        }
    }

    public virtual IEnumerator ToInfo()
    {
        if (!once)
        {
            once = true;
            // Set straight away so other scripts treat the menu as open during the 0.5 s before
            // menuHere lets a touch close it.
            MenuObj.menuHere = true;
            buttonsGeo = Instantiate(infoMenu, infoMenu.transform.position, infoMenu.transform.rotation) as GameObject;
            ControllerNew.isControllable = false;
            yield return new WaitForSeconds(0.5f);
            menuHere = true;
        }
    }

    public virtual void Resume()
    {
        // Control comes back only if a round was running; on the start screen readyToStart is
        // true, and StartText.Started grants control instead.
        if (!StartText.readyToStart)
        {
            ControllerNew.isControllable = true;
        }
        Time.timeScale = 1;
        AudioListener.volume = 1;
        pauseHere = false;
        once = false;
        RenderSettings.ambientLight = new Color(1, 1, 1);
        Destroy(buttonsGeo);
    }

    public virtual IEnumerator ResumeInfo()
    {
        MenuObj.menuHere = false;
        MenuObj.about = false;
        MenuObj.howTo = false;
        yield return new WaitForSeconds(0.15f);
        StartText.readyToStart = true;
        menuHere = false;
        once = false;
        RenderSettings.ambientLight = new Color(1, 1, 1);
        Destroy(buttonsGeo);
    }
}
