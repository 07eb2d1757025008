/*
 * Moves a camera rig right at CamSpeed and holds it at a set height above the ground hit by a
 * downward ray. Once its safety phase ends, it tilts toward the ground normal. It loops music with
 * a volume that follows MenuObj.music. It raises ControllerNew.crashed when the CatCollision
 * object drifts beyond vision, and it returns to its start pose after a crash.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class cameraTarget : MonoBehaviour
{
    public float CamSpeed = 3f;
    public Transform rayPosition;
    public LayerMask mask = -1;
    public AudioClip music;
    public float vision = 5f;
    public float rotationSpeed = 0.2f;
    private RaycastHit hit;
    private Vector3 myNormal;
    private float angleVariation;
    private float verticalSpeed;
    private Vector3 origPos;
    private bool two;
    private bool safetyControl;
    private Transform player;
    private bool once;

    public void Start()
    {
        player = GameObject.FindWithTag("CatCollision").transform;
        // myNormal starts as the anchor's up axis and is eased toward each hit normal. The ray is
        // cast along its negative.
        myNormal = rayPosition.transform.up;
        origPos = base.transform.position;
        audio.loop = true;
        audio.clip = music;
        audio.Play();
    }

    public void Update()
    {
        Ray ray = new Ray(rayPosition.position, -myNormal);
        if (ControllerNew.isControllable)
        {
            if (Physics.Raycast(ray, out hit, 10f, mask.value))
            {
                // fixedDeltaTime makes the blend per frame constant. With a fixed step of 0.02 it
                // closes 0.2 * 0.02 = 0.004 of the gap each frame.
                myNormal = Vector3.Lerp(myNormal, hit.normal, rotationSpeed * Time.fixedDeltaTime);
            }
            Quaternion normalRotation = Quaternion.FromToRotation(Vector3.up, myNormal);
            if (safetyControl)
            {
                Quaternion rotation = base.transform.rotation;
                // Only the z component of the raw quaternion is copied, and only after
                // ActivateSafe has set safetyControl.
                rotation.z = normalRotation.z;
                base.transform.rotation = rotation;
            }
        }
        // Keeps the ray hit distance inside 0.45 to 0.53. Above that band the camera sinks 0.03
        // per frame, and below it the camera rises 0.02. A missed ray sinks it too.
        if (hit.distance >= 0.53f || !hit.collider)
        {
            this.verticalSpeed = 0.03f;
        }
        else if (hit.distance <= 0.45f)
        {
            this.verticalSpeed = -0.02f;
        }
        else
        {
            this.verticalSpeed = 0f;
        }
        if (ControllerNew.isControllable)
        {
            // Started every controllable frame. Until two is set, each start snaps the height to
            // 0.59 and zeroes z. After that it does nothing.
            StartCoroutine(this.ActivateSafe());
            base.transform.Translate(-Vector3.up * this.verticalSpeed);
            base.transform.Translate(Vector3.right * this.CamSpeed * Time.deltaTime);
        }
        if (ControllerNew.crashed)
        {
            StartCoroutine(this.Die());
        }
    }

    public void FixedUpdate()
    {
        if (MenuObj.music)
        {
            audio.volume = 0.4f;
        }
        else
        {
            audio.volume = 0f;
        }
        float distance = Vector3.Distance(base.transform.position, player.position);
        // once stops FarAway from restarting during its 1.6 seconds.
        if (distance > vision && ControllerNew.isControllable && !once)
        {
            StartCoroutine(this.FarAway());
        }
    }

    public IEnumerator FarAway()
    {
        once = true;
        // crashed stays true for only 0.1 seconds. That is long enough for Update here and in
        // catRotation to start Die.
        ControllerNew.crashed = true;
        yield return new WaitForSeconds(0.1f);
        ControllerNew.crashed = false;
        yield return new WaitForSeconds(1.5f);
        once = false;
    }

    public IEnumerator ActivateSafe()
    {
        if (!this.two)
        {
            Vector3 position = base.transform.position;
            position.y = 0.59f;
            base.transform.position = position;
            Quaternion localRotation = base.transform.localRotation;
            localRotation.z = 0f;
            base.transform.localRotation = localRotation;
            yield return new WaitForSeconds(2.5f);
            two = true;
            safetyControl = true;
        }
    }

    public IEnumerator Die()
    {
        yield return new WaitForSeconds(1.5f);
        // Clearing two makes the next controllable frame rerun the height snap and the 2.5 second
        // delay.
        two = false;
        base.transform.position = origPos;
        base.transform.rotation = Quaternion.identity;
    }

    public void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(0f, 1f, 1f);
        Gizmos.DrawWireSphere(base.transform.position, vision);
    }
}
