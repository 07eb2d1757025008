/*
 * Moves the player object sideways along the ground and handles tilt-based speed, jumping and the
 * crash sequence, using static flags that other components read. Each frame a ray is cast downward
 * along a smoothed surface normal. The hit distance keeps the object inside a hover band, and the
 * jump coroutines switch that correction off for a moment. Control turns the accelerometer tilt
 * into the static PlayerSpeed, which drives both the movement here and the run animation in
 * another component. When crashed is set, Die takes control away, plays the crash, restores the
 * start pose and sets StartText.readyToStart.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ControllerNew : MonoBehaviour
{
    /// <summary>
    /// Set by CrashObj and cleared in Die. CameraMov and DecoCre2 also react to it.
    /// </summary>
    public static bool crashed;
    public static bool isControllable;
    public GameObject cat;
    public GameObject shadow;
    public LayerMask mask = -1;
    public Transform rayPosition;
    public float slopeStrengh = 3.2f;
    public float descendStrengh = 2.8f;
    public float sensitivity = 0.2f;
    public float jumpPower = 3.3f;
    public float gravityPower = 7f;
    public float inicialSpeed = 2.5f;
    public float rotationSpeed = 0.2f;
    public bool PcControls;
    private RaycastHit hit;
    /// <summary>
    /// Surface normal that the ray follows, eased toward each hit normal.
    /// </summary>
    private Vector3 myNormal;
    private float angleVariation;
    private float verticalSpeed;
    private Ray ray;
    private bool grounded;
    private bool isJumping;
    private bool jumpTime;
    private Vector3 origPosition;
    private bool safetyControl;
    private bool two;

    public virtual void Awake()
    {
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        this.useGUILayout = false;
        // Older devices get no shadow, a coarser physics step of 0.1 s and a stronger jump,
        // because the upward push is applied in FixedUpdate.
        if (iPhoneSettings.generation == iPhoneGeneration.iPhone3G)
        {
            this.shadow.active = false;
            Time.fixedDeltaTime = 0.1f;
            this.jumpPower = 4.3f;
        }
        else
        {
            this.shadow.active = true;
            Time.fixedDeltaTime = 0.06f;
        }
    }

    public virtual void Start()
    {
        this.cat.animation.Play("idle");
        this.shadow.transform.localPosition = new Vector3(-1f, 0.75f, -0.05f);
        this.myNormal = this.rayPosition.transform.up;
        PlayerSpeed = 0;
        this.origPosition = this.transform.position;
        this.transform.rotation = Quaternion.identity;
    }

    public virtual void Update()
    {
        if (ControllerNew.isControllable)
        {
            this.ray = new Ray(this.rayPosition.position, -this.myNormal);
            if (Physics.Raycast(this.ray, out this.hit, 10f, this.mask.value))
            {
                Debug.DrawRay(this.rayPosition.position, -this.myNormal * 10f, Color.red);
                // With rotationSpeed 0.2, each frame moves the normal a fifth of the way toward
                // the hit normal.
                this.myNormal = Vector3.Lerp(this.myNormal, this.hit.normal, this.rotationSpeed);
            }
            Quaternion normalRotation = Quaternion.FromToRotation(Vector3.up, this.myNormal);
            // Only the z component of the normal's rotation quaternion is copied into the current
            // rotation. This stays off until ActivateSafe has finished.
            if (this.safetyControl)
            {
                Quaternion rotation = this.transform.rotation;
                rotation.z = normalRotation.z;
                this.transform.rotation = rotation;
            }
        }
        if (!this.jumpTime)
        {
            // Keeps the ray hit between 0.45 and 0.53 below the ray origin: further away or no hit
            // pulls the cat down, closer pushes it up, and inside that band counts as grounded.
            if (this.hit.distance >= 0.53f || !this.hit.collider)
            {
                // A positive value moves the object down, because the translation below negates
                // it. gravityPower 7 gives 0.07 units per frame.
                this.verticalSpeed = this.gravityPower * 0.01f;
            }
            else if (this.hit.distance <= 0.45f)
            {
                this.verticalSpeed = -this.gravityPower * 0.01f;
            }
            else
            {
                this.verticalSpeed = 0;
                this.grounded = true;
            }
        }
        else
        {
            this.grounded = false;
        }
        if (ControllerNew.isControllable)
        {
            this.transform.Translate(-Vector3.up * this.verticalSpeed);
            // Starts on every controllable frame. Until the first coroutine sets two, each new one
            // immediately pins y to 0.26 and the z rotation to 0, so for about 2 s after control
            // begins the pose is held fixed.
            this.StartCoroutine_Auto(this.ActivateSafe());
            if (this.PcControls)
            {
                float horizontal = Input.GetAxis("Horizontal");
                // On PC the horizontal axis adds to or takes away from the fixed speed of 2.5.
                this.transform.Translate(Vector3.right * (ControllerNew.PlayerSpeed + horizontal) * Time.deltaTime);
            }
            else
            {
                this.transform.Translate(Vector3.right * ControllerNew.PlayerSpeed * Time.deltaTime);
            }
            this.Control();
        }
        // Sums the accelerometer y with the z component of the local rotation quaternion. Control
        // reads this value as the tilt.
        this.angleVariation = Input.acceleration.y + this.transform.localRotation.z;
        if (Input.GetButton("Jump") || Input.touchCount == 1)
        {
            if (!this.isJumping && ControllerNew.isControllable)
            {
                this.StartCoroutine_Auto(this.Jump());
            }
        }
        // Die clears isControllable at once, so it starts only once per crash.
        if (ControllerNew.crashed && ControllerNew.isControllable)
        {
            this.StartCoroutine_Auto(this.Die());
        }
    }

    public virtual void FixedUpdate()
    {
        // grounded goes false during a jump's jumpTime. While it stays false, this turns the speed
        // negative, and the translation in Update then lifts the object: jumpPower 3.3 gives 0.033
        // per frame, or 0.013 with PcControls.
        if (!this.grounded)
        {
            if (this.PcControls)
            {
                this.verticalSpeed = -(this.jumpPower - 2) * 0.01f;
            }
            else
            {
                this.verticalSpeed = -this.jumpPower * 0.01f;
            }
        }
    }

    public virtual IEnumerator ActivateSafe()
    {
        if (!this.two)
        {
            this.shadow.transform.localPosition = new Vector3(-0.27f, 0.93f, -0.05f);
            Vector3 position = this.transform.position;
            position.y = 0.26f;
            this.transform.position = position;
            Quaternion localRotation = this.transform.localRotation;
            localRotation.z = 0;
            this.transform.localRotation = localRotation;
            yield return new WaitForSeconds(2f);
            this.two = true;
            this.safetyControl = true;
        }
    }

    public virtual void Control()
    {
        if (ControllerNew.PlayerSpeed != 0 && !this.isJumping)
        {
            // With the default inicialSpeed of 2.5, every speed that the tilt bands produce (2.5
            // to 3.4) picks run.
            if (ControllerNew.PlayerSpeed >= this.inicialSpeed)
            {
                this.cat.animation.CrossFade("run", 0.3f);
            }
            else
            {
                this.cat.animation.CrossFade("walk", 0.4f);
            }
        }
        if (ControllerNew.isControllable && !this.PcControls)
        {
            // Bands use the default fields: 0.11 to 0.25 gives 2.8; 0.26 and above gives 2.6;
            // -0.25 to -0.11 gives 3.2; -0.26 and below gives 3.4; -0.1 to 0.1 gives 2.5. Values
            // in the gaps, such as 0.105, keep the previous speed.
            if (this.angleVariation >= 0.11f && this.angleVariation <= 0.25f)
            {
                ControllerNew.PlayerSpeed = this.descendStrengh;
            }
            if (this.angleVariation >= 0.26f)
            {
                ControllerNew.PlayerSpeed = this.descendStrengh - this.sensitivity;
            }
            if (this.angleVariation >= -0.25f && this.angleVariation <= -0.11f)
            {
                ControllerNew.PlayerSpeed = this.slopeStrengh;
            }
            if (this.angleVariation <= -0.26f)
            {
                ControllerNew.PlayerSpeed = this.slopeStrengh + this.sensitivity;
            }
            if (this.angleVariation >= -0.1f && this.angleVariation <= 0.1f)
            {
                ControllerNew.PlayerSpeed = this.inicialSpeed;
            }
        }
        if (this.PcControls)
        {
            ControllerNew.PlayerSpeed = 2.5f;
        }
    }

    public virtual IEnumerator Jump()
    {
        this.shadow.transform.localPosition = new Vector3(-0.27f, 0.93f, -0.05f);
        this.isJumping = true;
        // For 0.4 s jumpTime stops the hover correction and keeps grounded false. isJumping lasts
        // 0.6 s and blocks another jump and the walk or run crossfade.
        this.jumpTime = true;
        this.cat.animation.CrossFade("jump", 0.2f);
        yield return new WaitForSeconds(0.4f);
        this.jumpTime = false;
        yield return new WaitForSeconds(0.2f);
        this.isJumping = false;
    }

    public virtual IEnumerator Die()
    {
        ControllerNew.isControllable = false;
        // Clearing two lets the next ActivateSafe run again after the restart.
        this.two = false;
        yield return new WaitForSeconds(0.05f);
        // Waits one short step before clearing the shared flag, so other components reading it in
        // that window see the crash.
        ControllerNew.crashed = false;
        this.safetyControl = false;
        this.cat.animation.CrossFade("crash", 0.2f);
        yield return new WaitForSeconds(1.35f);
        this.shadow.transform.localPosition = new Vector3(-1f, 0.75f, -0.05f);
        this.transform.position = this.origPosition;
        this.transform.rotation = Quaternion.identity;
        this.cat.animation.Play("idle");
        // DestroyInside objects remove themselves when this is set.
        StartText.readyToStart = true;
    }

    /// <summary>
    /// Starts at 2.5, but Start sets it to 0 before control begins.
    /// </summary>
    public static float PlayerSpeed = 2.5f;
}
