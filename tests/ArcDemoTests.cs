/*
 * Loads the ArcReactor demo scene fresh for each test, advances it by frames or waits, and checks
 * the launchers' ray counts, the gun's launcher selection, the orbiting sphere's transform and the
 * teleport zone. The ray total summed over every launcher is the common measure of firing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The ArcReactor demo's jobs, through the example's scene builder and the stand-in's frames.</summary>
public class ArcDemoTests
{
    private static ArcDemoScene Start() { return (ArcDemoScene)Program.Load("arcdemo"); }

    /// <summary>
    /// Sums rays over all launchers, so a test can tell that some launcher fired without knowing
    /// which one the random pick chose.
    /// </summary>
    private static int Rays(ArcDemoScene demo) { return demo.Launchers.Sum(l => l.rays); }

    [Fact]
    public void AutoShooterFiresOneRandomLauncherWithChanceDeltaTime()
    {
        ArcDemoScene demo = Start();
        // With a frame time of 0 the firing chance is zero, so nothing fires; with a frame time of
        // 1 exactly one ray appears.
        Engine.Frame(0);
        Assert.Equal(0, Rays(demo));
        Engine.Frame(1);
        Assert.Equal(1, Rays(demo));
    }

    [Fact]
    public void GunFiresTheSelectedLauncherOncePerRecharge()
    {
        ArcDemoScene demo = Start();
        // The auto shooter is turned off so that only the gun can add rays here.
        demo.AutoShooter.gameObject.SetActive(false);
        // Holding key 3 selects index 2 and locks the cursor, but no ray fires because the mouse
        // button is not yet held.
        Engine.HeldKeys.Add(KeyCode.Alpha3);
        Program.Wait(0.1f);
        Assert.Equal(2, demo.Gun.selectedLauncher);
        Assert.True(Screen.lockCursor);
        Assert.Equal(0, Rays(demo));

        Engine.HeldMouseButtons.Add(0);
        // After 0.9 s held, one ray has fired; 0.2 s more passes the next recharge, giving 2 rays,
        // all on launcher 2.
        Program.Wait(0.9f);
        Assert.Equal(1, demo.Launchers[2].rays);
        Program.Wait(0.2f);
        Assert.Equal(2, demo.Launchers[2].rays);
        Assert.Equal(2, Rays(demo));
    }

    [Fact]
    public void SphereOrbitsTheCenterKeepingItsHeightAndFacingIt()
    {
        ArcDemoScene demo = Start();
        Engine.Frame(1);
        Vector3 position = demo.Sphere.transform.position;
        Assert.Equal(5f, position.x, 4);
        Assert.Equal(2f, position.y, 4);
        Assert.Equal(0f, position.z, 4);
        // From (5, 2, 0), looking at the origin gives the direction (-5, -2, 0) with length
        // sqrt(29), so forward.x is -5/sqrt(29).
        Assert.Equal(-5f / (float)Math.Sqrt(29), demo.Sphere.transform.forward.x, 4);

        // The 4 s between the two checks span a whole number of turns, so x and z return to 5 and
        // 0.
        Engine.Frame(4);
        Assert.Equal(5f, demo.Sphere.transform.position.x, 4);
        Assert.Equal(0f, demo.Sphere.transform.position.z, 4);
    }

    [Fact]
    public void TeleportZoneMovesWhatEntersToTeleportTo()
    {
        ArcDemoScene demo = Start();
        // The trigger message carries the walker's collider, and the walker must end exactly at
        // teleportTo.
        Engine.SendMessage("OnTriggerEnter", demo.Walker.GetComponent<Collider>());
        Assert.Equal(demo.Zone.teleportTo, demo.Walker.transform.position);
    }
}
