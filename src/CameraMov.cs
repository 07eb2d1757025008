/*
 * Moves the camera behind and above the object tagged CamTarget, and drives a black overlay whose
 * alpha rises and falls to fade the view. LateUpdate eases the camera toward a point distance
 * units behind the target at a height offset that FixedUpdate picks from the target's rotation.
 * When ControllerNew.crashed is set, Die fades the overlay in, puts the camera back where it
 * started, then fades it out again. FadeIn and FadeOut only change alpha, and FixedUpdate writes
 * alpha to the overlay material.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CameraMov : MonoBehaviour
{
    private Transform target;
    public float distance = 6f;
    public float altura = 3f;
    /// <summary>
    /// Height offset above the target, chosen in FixedUpdate from altura; with altura 3 it is 3, -3
    /// or 1.5.
    /// </summary>
    private float height;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;
    public GameObject fadingObj;
    public float fadingTime = 1.5f;
    /// <summary>
    /// Overlay opacity: 1 is fully black, 0 is clear. Coroutines change it and FixedUpdate applies
    /// it.
    /// </summary>
    private float alpha = 1f;
    private Vector3 origPos;
    private Quaternion origRot;

    public virtual void Start()
    {
        this.target = GameObject.FindWithTag("CamTarget").transform;
        // The overlay starts at alpha 1, so this clears the view over fadingTime.
        this.StartCoroutine_Auto(this.FadeIn(this.fadingTime));
        this.origPos = this.transform.position;
        this.origRot = this.transform.rotation;
    }

    public virtual void FixedUpdate()
    {
        // This reads the quaternion's z component, not an angle in degrees. A large positive value
        // puts the camera below the target, and a negative one lowers it by 1.5.
        if (target.rotation.z >= 0.8f)
        {
            height = -altura;
        }
        else if (target.rotation.z < -0.05f)
        {
            height = altura - 1.5f;
        }
        else
        {
            height = altura;
        }
        this.fadingObj.renderer.material.color = new Color(0f, 0f, 0f, this.alpha);
    }

    public virtual void Update()
    {
        if (ControllerNew.crashed)
        {
            // Starts another Die coroutine on each frame that the shared flag stays set.
            this.StartCoroutine_Auto(this.Die());
        }
    }

    public virtual void LateUpdate()
    {
        if (!this.target)
        {
            return;
        }
        if (ControllerNew.isControllable)
        {
            float targetAngle = this.target.eulerAngles.y;
            float targetHeight = this.target.position.y + this.height;
            float currentAngle = this.transform.eulerAngles.y;
            float currentHeight = this.transform.position.y;
            // Each frame this closes a share of the gap equal to damping times frame time; with
            // damping 3 and 0.02 s frames that is 6 percent.
            currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, this.rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, targetHeight, this.heightDamping * Time.deltaTime);
            Quaternion rotation = Quaternion.Euler(0f, currentAngle, 0f);
            // The camera is placed on the target and then pulled back along the smoothed yaw. Only
            // the height comes from the smoothed value, so distance is held exactly.
            this.transform.position = this.target.position;
            this.transform.position -= rotation * Vector3.forward * this.distance;
            Vector3 position = this.transform.position;
            position.y = currentHeight;
            this.transform.position = position;
            this.transform.LookAt(this.target);
        }
    }

    public virtual IEnumerator Die()
    {
        // alpha is first made 0 so that FadeOut climbs from clear to black.
        this.alpha = 0;
        this.StartCoroutine_Auto(this.FadeOut(this.fadingTime));
        yield return new WaitForSeconds(1.5f);
        // The 1.5 s wait matches the default fadingTime, so the reset happens once the screen is
        // black.
        this.transform.position = this.origPos;
        this.transform.rotation = this.origRot;
        this.alpha = 1;
        this.StartCoroutine_Auto(this.FadeIn(this.fadingTime));
    }

    public virtual IEnumerator FadeIn(float duration)
    {
        float totalTime = 0;
        while (totalTime < duration)
        {
            // Lowers alpha by one full unit spread over duration, so alpha goes from 1 to about 0.
            this.alpha -= Time.deltaTime / duration;
            totalTime += Time.deltaTime;
            yield return null;
        }
    }

    public virtual IEnumerator FadeOut(float duration)
    {
        float totalTime = 0;
        // The alpha check stops the climb once alpha passes 1.
        while (totalTime < duration && this.alpha <= 1)
        {
            this.alpha += Time.deltaTime / duration;
            totalTime += Time.deltaTime;
            yield return null;
        }
    }
}
