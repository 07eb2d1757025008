/*
 * Steers a character from device tilt. SideMovement turns the accelerometer x reading, relative to
 * StartText.giroInicio, into a direction v of -1, 0 or 1. Update eases the yaw toward 45, 0 or -45
 * degrees and shifts local z by v times playerSpeed. Steering is skipped when onComputer or easy
 * is set. A crash restores the start pose after 1.45 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class catRotation : MonoBehaviour
{
    public float playerSpeed = 0.07f;
    public bool onComputer;
    public float upAccel = 0.1f;
    /// <summary>
    /// Update reads v before calling SideMovement, so each frame acts on the previous frame's tilt.
    /// </summary>
    private int v;
    private Vector3 origPos;
    private Quaternion origRot;
    public static bool easy;

    public void Start()
    {
        origPos = base.transform.position;
        origRot = base.transform.rotation;
    }

    public void Update()
    {
        if (ControllerNew.isControllable && !onComputer && !easy)
        {
            if (this.v == 0)
            {
                float straightY = Quaternion.Slerp(base.transform.rotation, Quaternion.AngleAxis(0f, Vector3.up), 0.04f).y;
                Quaternion straightRotation = base.transform.localRotation;
                straightRotation.y = straightY;
                base.transform.localRotation = straightRotation;
            }
            // v is an int, so this test holds only for -1, and the next one only for 1.
            if (this.v <= -0.1f)
            {
                float leftY = Quaternion.Slerp(base.transform.rotation, Quaternion.AngleAxis(45f, Vector3.up), 0.09f).y;
                Quaternion leftRotation = base.transform.localRotation;
                leftRotation.y = leftY;
                base.transform.localRotation = leftRotation;
            }
            if (this.v >= 0.1f)
            {
                float rightY = Quaternion.Slerp(base.transform.rotation, Quaternion.AngleAxis(-45f, Vector3.up), 0.09f).y;
                Quaternion rightRotation = base.transform.localRotation;
                rightRotation.y = rightY;
                base.transform.localRotation = rightRotation;
            }
            // The clamp runs before the step, so z overshoots a limit by one step. While pushing
            // right with playerSpeed 0.07, it rests at 0.87.
            if (base.transform.localPosition.z >= 0.8f)
            {
                Vector3 upperLimit = base.transform.localPosition;
                upperLimit.z = 0.8f;
                base.transform.localPosition = upperLimit;
            }
            else if (base.transform.localPosition.z <= -1.4f)
            {
                Vector3 lowerLimit = base.transform.localPosition;
                lowerLimit.z = -1.4f;
                base.transform.localPosition = lowerLimit;
            }
            float newZ = base.transform.localPosition.z + (this.v * this.playerSpeed);
            Vector3 localPosition = base.transform.localPosition;
            localPosition.z = newZ;
            base.transform.localPosition = localPosition;
            this.SideMovement();
        }
        if (ControllerNew.crashed)
        {
            StartCoroutine(this.Die());
        }
    }

    public void SideMovement()
    {
        // With giroInicio 0 and upAccel 0.1, x = 0.05 gives 0, x = -0.1 gives -1, and x = 0.1
        // gives 1.
        if (Input.acceleration.x < (StartText.giroInicio + this.upAccel))
        {
            if (Input.acceleration.x > (StartText.giroInicio - this.upAccel))
            {
                this.v = 0;
            }
            else
            {
                this.v = -1;
            }
        }
        else
        {
            this.v = 1;
        }
    }

    public IEnumerator Die()
    {
        yield return new WaitForSeconds(1.45f);
        base.transform.position = origPos;
        base.transform.rotation = origRot;
    }
}
