/*
 * Sets the cat's run animation playback speed each frame from the shared
 * ControllerNew.PlayerSpeed, in bands.
 */
using System;
using UnityEngine;

[Serializable]
public class CatAniSpeed : MonoBehaviour
{
    public virtual void Start()
    {
        this.animation.Play("start");
    }

    public virtual void Update()
    {
        // Values that fall between bands, such as 1.05 or 2.05, match no branch and keep the speed
        // set before.
        if (ControllerNew.PlayerSpeed <= 1)
        {
            this.animation["run"].speed = 0.6f;
        }
        if (ControllerNew.PlayerSpeed >= 1.1f && ControllerNew.PlayerSpeed <= 2f)
        {
            this.animation["run"].speed = 1f;
        }
        if (ControllerNew.PlayerSpeed >= 2.1f && ControllerNew.PlayerSpeed <= 3f)
        {
            this.animation["run"].speed = 1f;
        }
        if (ControllerNew.PlayerSpeed >= 3.1f && ControllerNew.PlayerSpeed <= 4f)
        {
            this.animation["run"].speed = 1.1f;
        }
        if (ControllerNew.PlayerSpeed >= 4.1f)
        {
            this.animation["run"].speed = 1.3f;
        }
    }
}
