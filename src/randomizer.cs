/*
 * Each frame, copies into the static nums the entry at index DecoCre2.adding. It reads numisA once
 * alternative reaches 2, and numis otherwise. It wraps adding to 0 at numis' last index and
 * alternative to 0 at 4.
 */
using System;
using UnityEngine;

[Serializable]
public class randomizer : MonoBehaviour
{
    public int minRange = 2;
    public int rangeTop = 7;
    public int numSamples = 5;
    public static int nums;
    public static int alternative;
    public int[] numis;
    public int[] numisA;

    public void Update()
    {
        if (alternative >= 2)
        {
            nums = numisA[DecoCre2.adding];
        }
        else
        {
            nums = numis[DecoCre2.adding];
        }
        if (DecoCre2.adding >= numis.Length - 1)
        {
            DecoCre2.adding = 0;
        }
        if (alternative >= 4)
        {
            alternative = 0;
        }
    }
}
