/*
 * Checks the StartText scene: its label stays empty until just past one second, and an Obstacle
 * copy made at run time gets its tag and, once START is tapped, brings a crash that saves score 1
 * and shows CrashInfo.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void StartTextShowsStartOneSecondIn()
    {
        Play.Load("StartText");
        Host.Run(0.95f);
        Assert.Equal("", Play.Get<StartText>("START").textStart.text);
        Host.Run(0.1f);
        Assert.Equal("START", Play.Get<StartText>("START").textStart.text);
    }

    [Fact]
    public void InstantiatedCrashObjTagsItselfAndFiresOnTheCat()
    {
        Play.Load("StartText");
        GameObject copy = (GameObject)Object.Instantiate(Play.Find("Obstacle"), new Vector3(3, 0.3f, 0), Quaternion.identity);
        Host.Run(2.5f);
        Assert.Equal("Obstacle", copy.tag);
        Host.Tap("START");
        Play.Until(() => ControllerNew.crashed);
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.True(Play.Saw("shown CrashInfo(Clone)"));
    }
}
