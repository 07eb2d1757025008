/*
 * Destroys its own object 0.1 s after a physics step sees StartText.readyToStart set.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyInside : MonoBehaviour
{
    public virtual void FixedUpdate()
    {
        if (StartText.readyToStart)
        {
            UnityEngine.Object.Destroy(this.gameObject, 0.1f);
        }
    }
}
