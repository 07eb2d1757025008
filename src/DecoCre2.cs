/*
 * Spawns decoration pieces along the track when a collider tagged DecoCreator enters this trigger.
 * Each spawn copies the current house prefab at the other object's position, starting with
 * piece01. RandomT then picks the prefab for the next spawn and unlocks spawning after 0.6 s. The
 * z angle builds up by plus or minus 20 degrees each spawn, and a crash resets it to 0.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DecoCre2 : MonoBehaviour
{
    public GameObject piece01;
    public GameObject piece02;
    public GameObject piece03;
    public GameObject piece04;
    public GameObject piece05;
    public GameObject piece06;
    public GameObject piece07;
    public GameObject piece08;
    private GameObject casa;
    private GameObject house;
    private bool created;
    private int random = 1;
    /// <summary>
    /// Rotation given to each spawned piece. It builds up across spawns.
    /// </summary>
    private float angleZ;
    private bool onlyOne;

    public virtual void Start()
    {
        this.house = this.piece01;
        this.angleZ = this.transform.eulerAngles.z;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "DecoCreator" && !this.created)
        {
            this.created = true;
            this.casa = (GameObject)UnityEngine.Object.Instantiate(this.house, other.transform.position, other.transform.rotation);
            this.StartCoroutine_Auto(this.RandomT());
            // Only the z Euler angle of the other object is read. A value such as 250.5 falls
            // between the ranges and goes to RandomAngle.
            if (other.transform.eulerAngles.z >= 251 && other.transform.eulerAngles.z <= 310)
            {
                this.angleZ += 20;
            }
            else if (other.transform.eulerAngles.z >= 110 && other.transform.eulerAngles.z <= 250)
            {
                this.angleZ -= 20;
            }
            else
            {
                this.RandomAngle();
            }
            this.casa.transform.eulerAngles = new Vector3(0, 0, this.angleZ);
            // Each piece is removed 25 s after it is spawned.
            UnityEngine.Object.Destroy(this.casa, 25);
        }
    }

    public virtual IEnumerator RandomT()
    {
        if (!this.onlyOne)
        {
            this.onlyOne = true;
            DecoCre2.adding++;
            // The integer overload excludes the upper bound, so this gives 0 to 8. Both 0 and 1
            // pick piece01.
            int random = UnityEngine.Random.Range(0, 9);
            if (random <= 1)
            {
                this.house = this.piece01;
            }
            if (random == 2)
            {
                this.house = this.piece02;
            }
            if (random == 3)
            {
                this.house = this.piece03;
            }
            if (random == 4)
            {
                this.house = this.piece04;
            }
            if (random == 5)
            {
                this.house = this.piece05;
            }
            // These checks overlap, and the last matching one wins: 6 picks piece06, 7 picks
            // piece07, 8 picks piece08.
            if (random >= 6)
            {
                this.house = this.piece06;
            }
            if (random >= 7)
            {
                this.house = this.piece07;
            }
            if (random >= 8)
            {
                this.house = this.piece08;
            }
            yield return new WaitForSeconds(0.6f);
            this.onlyOne = false;
            // created stays set until this point, so at most one piece spawns per 0.6 s.
            this.created = false;
        }
    }

    public virtual void RandomAngle()
    {
        // Only nums values 0, 1 and 2 are handled. Any other value leaves the angle as it is.
        if (randomizer.nums == 2)
        {
            this.angleZ += 20;
        }
        if (randomizer.nums == 0)
        {
            this.angleZ += 0;
        }
        if (randomizer.nums == 1)
        {
            this.angleZ -= 20;
        }
    }

    public virtual void FixedUpdate()
    {
        if (ControllerNew.crashed)
        {
            // Runs on every physics step while the crash flag is set, so alternative can go up
            // more than once per crash.
            this.Die();
        }
    }

    public virtual void Die()
    {
        randomizer.alternative++;
        this.angleZ = 0;
        DecoCre2.adding = 0;
        this.onlyOne = false;
        this.created = false;
    }

    public static int adding;
}
