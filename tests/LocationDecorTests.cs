using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The decor scripts of a location, run in the host's location scene in this process.
/// </summary>
public class LocationDecorTests : IDisposable
{
    private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "basketball-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        Engine.Reset(_dataPath);
        Directory.Delete(_dataPath, true);
    }

    /// <summary>
    /// The game started on a new data folder, then location 1 loaded.
    /// </summary>
    internal static void LoadLocation(string dataPath)
    {
        Directory.CreateDirectory(dataPath);
        Engine.Reset(dataPath);
        Scenes.Register();
        SceneManager.LoadScene("First");
        Engine.Run(4);
        SceneManager.LoadScene("Location 1");
        Engine.Run(0.1f);
    }

    [Fact]
    public void DecorMovesAndTheKeyTakesAScreenshot()
    {
        LoadLocation(_dataPath);
        // A trigger delay longer than the stay at the walker's first point must not lengthen it.
        object trigger = new WayPointTrigger();
        Engine.Set(trigger, "_minDelay", 30f);
        Engine.Set(trigger, "_maxDelay", 30f);
        Engine.Set(Engine.Find("WayPoints/Point A").GetComponent<WayPoint>().Behaviors[0], "_triggers", new[] { (WayPointTrigger)trigger });
        var walker = Engine.Find("Walker").transform;
        float walkerAngle = walker.eulerAngles.y;
        // A mill under a turned parent sways around its own local heading.
        var turned = new GameObject("Turned").transform;
        turned.rotation = Quaternion.Euler(0, 90, 0);
        var mill = UnityEngine.Object.Instantiate(Engine.Find("Windmill").transform, turned);
        float millAngle = mill.localEulerAngles.y;

        var fan = Engine.Find("Windmill/_fan").transform;
        var rotator = Engine.Find("Rotator").transform;
        var wave = Engine.Find("Wave").transform;
        float fanAngle = fan.localEulerAngles.z;
        float rotatorAngle = rotator.eulerAngles.y;
        Assert.Equal(Vector3.one * 3, wave.localScale);

        Engine.Run(12);
        Assert.NotEqual(fanAngle, fan.localEulerAngles.z);
        Assert.NotEqual(rotatorAngle, rotator.eulerAngles.y);
        Assert.True(wave.localScale.x < 3);
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(walkerAngle, walker.eulerAngles.y)) > 10);
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(millAngle, mill.localEulerAngles.y)) <= 15.1f);
        Assert.Equal("Wave", Engine.Find("Wave/_audio").GetComponent<AudioSource>().LastPlayed.name);
        // The shadow lies on the ground under the object, faded by its height.
        var shadow = Engine.Find("_shadow");
        Assert.Equal(new Vector3(0, 0.05f, 0), shadow.transform.position);
        Assert.Equal(0f, shadow.GetComponent<ParticlesRenderElement>().Color.a);

        Engine.PressKey(KeyCode.Print);
        Engine.Step();
        Assert.Single(Directory.GetFiles(Path.Combine(_dataPath, "Screenshots"), "*.png"));
    }
}
