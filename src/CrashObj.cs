/*
 * Makes a hidden trigger obstacle that sets the shared crash flags when the object tagged
 * CatCollision enters it. Start turns the collider into a trigger on layer 9 and tags it Obstacle
 * or Wall from its flags.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(MeshCollider))]
[Serializable]
public class CrashObj : MonoBehaviour
{
    public GameObject info;
    public bool sides;
    public bool noRender;
    public bool wallObj;
    public static int powerUpEffect;
    private bool once;
    private GameObject texto;

    public virtual void Start()
    {
        this.collider.isTrigger = true;
        this.gameObject.layer = 9;
        // An object with sides set and wallObj unset keeps its existing tag.
        if (!this.sides && !this.wallObj)
        {
            this.gameObject.tag = "Obstacle";
        }
        if (this.wallObj)
        {
            this.gameObject.tag = "Wall";
        }
        // The renderer is hidden unless noRender is set.
        if (!this.noRender)
        {
            this.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the waits below delay only this
    /// handler.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CatCollision" && !this.once && !ControllerNew.crashed)
        {
            // once keeps this obstacle from firing again for the 1.9 s before it is reset.
            this.once = true;
            PlayerPrefs.SetInt("score", pointsCounter.score);
            ControllerNew.crashed = true;
            avance.crashed = true;
            this.texto = (GameObject)UnityEngine.Object.Instantiate(this.info, new Vector3(0, 0, 0), this.transform.rotation);
            UnityEngine.Object.Destroy(this.texto, 1.5f);
            yield return new WaitForSeconds(0.1f);
            // The crash flag stays up for 0.1 s, long enough for the controller's Die to see it.
            ControllerNew.crashed = false;
            yield return new WaitForSeconds(1.8f);
            this.once = false;
        }
    }
}
