// Stand-in for the ad service: the behaviour on the ads manager object that MainMenu messages.
// It shows nothing; it only records that an ad was shown or hidden.
using UnityEngine;

public class AdService : MonoBehaviour
{
    public bool shown;

    public void ShowAdd()
    {
        shown = true;
        Engine.Say("ad shown");
    }

    public void HideAdd()
    {
        shown = false;
        Engine.Say("ad hidden");
    }
}
