/*
 * Spawns the info prefab when a trigger contact is tagged Obstacle, or infoWall when it is tagged
 * Wall. Each appears at the world origin with this object's rotation and is destroyed after 1.2
 * seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ObstDetector : MonoBehaviour
{
    public GameObject info;
    public GameObject infoWall;
    private bool once;
    private GameObject texto;

    public void Start()
    {
        collider.isTrigger = true;
    }

    public IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Obstacle" && !once)
        {
            // The flag is set before the wait. Any Obstacle or Wall entry within the next 0.5
            // seconds therefore spawns nothing.
            once = true;
            texto = (GameObject) Instantiate(info, new Vector3(0, 0, 0), base.transform.rotation);
            Destroy(texto, 1.2f);
            yield return new WaitForSeconds(0.5f);
            once = false;
        }
        if (other.gameObject.tag == "Wall" && !once)
        {
            once = true;
            texto = (GameObject) Instantiate(infoWall, new Vector3(0, 0, 0), base.transform.rotation);
            Destroy(texto, 1.2f);
            yield return new WaitForSeconds(0.5f);
            once = false;
        }
    }
}
