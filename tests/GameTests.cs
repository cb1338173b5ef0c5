/*
 * Drives the example through Program.Play lines, the same way Main does, and asserts on positions,
 * components, scene names and the captured console output. Each test starts with Level, which
 * restarts the game through Program.Start and enters the level with a "level 1" line. Because
 * frames are 0.02 s long, each "wait" is sized to end just after the train or the mover reaches an
 * object laid out by Build. Passengers lets a test force or forbid flying before it presses space.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is shared: the tests stand in one class, so they run one after another.
public class GameTests
{
    /// <summary>
    /// Replaced on each Level call, so log.ToString() holds only the output written since that test
    /// began.
    /// </summary>
    static StringWriter log;

    /// <summary>
    /// Host.Load clears objects and coroutines but leaves Time.time counting on, so no test relies
    /// on absolute times.
    /// </summary>
    static void Level(params string[] lines)
    {
        System.Console.SetOut(log = new StringWriter());
        Program.Start();
        Play("level 1");
        Play(lines);
    }

    static void Play(params string[] lines) => System.Array.ForEach(lines, Program.Play);

    /// <summary>
    /// The stub's eulerAngles are in [0, 360), so a heading is compared as 270 and not as -90.
    /// </summary>
    static float Yaw(Component c) => c.transform.rotation.eulerAngles.y;
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Sets the chance on every live ManFlyManager, including groups restocked since the level
    /// loaded. FindObjectsOfType sees only active objects, so passengers that are already inactive
    /// are left out.
    /// </summary>
    static ManFlyBehaviour[] Passengers(float flyingChance)
    {
        foreach (ManFlyManager group in Object.FindObjectsOfType<ManFlyManager>())
        {
            group.flying_chance = flyingChance;
        }
        return Object.FindObjectsOfType<ManFlyBehaviour>();
    }

    [Fact]
    public void TrainTurnsToTheNodeYawAndPlaysItsSounds()
    {
        // 605 frames.
        Level("wait 12.1");
        Transform train = Program.train.transform;
        Assert.Equal(270f, Yaw(train), 0.1f);
        Assert.True(Program.train.GetComponent<AudioSource>().isPlaying && Program.wagon.GetComponent<AudioSource>().isPlaying);
        float z = train.position.z;
        Play("wait 1");
        // One more second is 50 frames at speed 5, which should add 5 to z.
        Assert.Equal(z + 5, train.position.z, 0.1f);
        // A node once passed never turns the train again.
        train.position = new Vector3(58, 0, 0);
        train.rotation = Quaternion.identity;
        Play("wait 1");
        Assert.Equal(0f, Yaw(train), 0.1f);
        Assert.True(train.position.x > 62);
    }

    [Fact]
    public void SimpleMoverTurnsToItsNodeWorldYaw()
    {
        Level("wait 4");
        Assert.Equal(90f, Yaw(Program.mover), 0.1f);
        Assert.True(Program.mover.transform.position.z < -32);
    }

    [Fact]
    public void LeadWagonWobblesForDurationOverDecrementThenLevels()
    {
        Level("wait 13.1");
        Vector3 tilt = Program.wagon.transform.rotation.eulerAngles;
        Assert.Equal(10f, tilt.x, 0.1f);
        Assert.Equal(5f, tilt.z, 0.1f);
        Play("wait 11.6");
        tilt = Program.wagon.transform.rotation.eulerAngles;
        // Adding 0.1 and taking the result mod 360 accepts angles within 0.1 of zero on either
        // side: 359.95 gives 0.05 and 0.05 gives 0.15, both below 0.2.
        Assert.True((tilt.x + 0.1f) % 360 < 0.2f && (tilt.z + 0.1f) % 360 < 0.2f);
        Assert.Equal(270f, tilt.y, 0.1f);
        Assert.Equal(5f, Program.extension.transform.rotation.eulerAngles.x, 0.1f);
    }

    [Fact]
    public void ClickOnLeverSwitchesTheRouteUntilWaitTime()
    {
        Level("wait 1", "click 25 10", "click 25 10");
        GameObject lever = Program.lever.gameObject;
        Assert.Equal("SwitchInactive inactive", lever.tag + " " + lever.GetComponent<Renderer>().material.name);
        Assert.Equal("lever", lever.GetComponent<Animator>().trigger);
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        // "click 10 10" hits the Bridge lever at (10, 0, 10), not the route lever.
        Play("wait 0.6", "click 10 10");
        Assert.Equal("Switch active", lever.tag + " " + lever.GetComponent<Renderer>().material.name);
        Assert.True(Program.lever.rightNodes.activeSelf && !Program.lever.leftNodes.activeSelf);
        Assert.Equal(3, log.ToString().Split('\n').Count(l => l.Trim() == "Hello Train!"));
        Play("wait 5");
        Assert.Equal(90f, Yaw(Program.train), 0.1f);
    }

    [Fact]
    public void TrainBurstsTheBarnDoorOpen()
    {
        Level("wait 1");
        // The two Door pieces, in the order they were parented.
        Rigidbody[] pieces = Program.door.transform.Cast<Transform>().Select(p => p.GetComponent<Rigidbody>()).ToArray();
        Assert.All(pieces, p => Assert.True(p.isKinematic));
        Play("wait 14.8");
        Assert.All(pieces, p => Assert.False(p.isKinematic));
        Assert.True(!Program.door.enabled && Program.door.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void FinishReturnsToTheMenu()
    {
        Level("wait 28");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void MenuButtonsAndKeys()
    {
        Level();
        UITracker.amountOfKills = 3;
        Time.timeScale = 0;
        Play("level 1");
        Assert.Equal("Level", Scene);
        Assert.Equal(0, UITracker.amountOfKills);
        Assert.Equal(1f, Time.timeScale);
        BezièrGod train = Program.train;
        UITracker.amountOfKills = 3;
        // "r" is held for a single frame; a rebuilt level leaves Program.train pointing at a new
        // object.
        Play("wait 1", "r");
        Assert.NotSame(train, Program.train);
        Assert.Equal(0, UITracker.amountOfKills);
        Play("escape");
        Assert.Equal("Menu", Scene);
        Play("exit");
        Assert.Contains("EXIT", log.ToString());
        Assert.True(Host.quit);
    }

    [Fact]
    public void SpaceMakesPassengersFlyAndExplode()
    {
        Level("wait 0.1");
        ManFlyBehaviour[] men = Passengers(1);
        ParticleSystem[] sparks = men.Select(m => m.GetComponentInChildren<ParticleSystem>()).ToArray();
        Play("space");
        Assert.All(men, m => Assert.True(m.transform.parent == null && !m.GetComponent<Rigidbody>().isKinematic));
        Play("wait 5.1");
        // Vector3 has no tolerance in Equals, so the velocity must be exactly zero.
        Assert.All(men, m => Assert.True(!m.gameObject.activeSelf && m.GetComponent<Rigidbody>().velocity.Equals(Vector3.zero)));
        Assert.All(sparks, s => Assert.True(s.isPlaying && s.transform.parent == null));
        Assert.Equal(4, UITracker.amountOfKills);
        // The passengers restocked at the station fly when they hit the DetachMan obstacle.
        Play("wait 15");
        men = Passengers(0);
        Play("wait 4");
        Assert.All(men, m => Assert.Null(m.transform.parent));
    }

    [Fact]
    public void FlyingNeedsItsChanceAndStartsOneTimer()
    {
        Level("wait 0.1");
        ManFlyBehaviour[] men = Passengers(0);
        // The empty line releases space; the stub's GetKeyDown fires only when a key was not held
        // on the frame before, so each later "space" line counts as a fresh press.
        Play("space", "");
        Assert.All(men, m => Assert.NotNull(m.transform.parent));
        Passengers(1);
        Play("space", "", "space", "wait 5.1");
        Assert.Equal(4, UITracker.amountOfKills);
    }

    [Fact]
    public void StationRestocksPassengersAndItsSoundGoes()
    {
        Level("wait 0.1");
        Transform restock = Object.FindObjectsOfType<Restock>().Single().transform;
        Assert.Equal(1, restock.childCount);
        Play("wait 20.2");
        Assert.Equal(2, restock.childCount);
        Assert.NotNull(restock.GetChild(1).GetComponent<ManFlyManager>());
        Assert.Equal(restock.position.z, restock.GetChild(1).position.z, 0.01f);
        // The station's spawned sound is removed once it has stopped.
        Assert.Single(Object.FindObjectsOfType<SoundCompo>());
        Play("wait 1.1");
        Assert.Empty(Object.FindObjectsOfType<SoundCompo>());
    }

    [Fact]
    public void KillCounterShowsTheCount()
    {
        Level();
        UITracker.amountOfKills = 2;
        Play("");
        Assert.Equal("Explosive Accidents : 2", Program.tracker.kills.text);
    }
}
