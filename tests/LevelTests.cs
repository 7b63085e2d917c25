/*
 * Drives the example level through Example.Play lines such as "wait 1", "touch planet1", "tap" and
 * "bump 20". It then checks scene objects, unlock flags, player prefs and the sound and music
 * lines printed to Output. SceneTest's constructor runs first and resets the engine, then this
 * class starts the example, so every fact begins at level start. Play feeds lines in order, Lives
 * counts the life icons hung on the camera, and Count counts printed matches.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The level played in the example's scene, from the lines that the engine would report.
/// </summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// Runs after the base constructor has redirected the console, so lines printed at start, like
    /// "music musicWorld1", are already in Output.
    /// </summary>
    public LevelTests()
    {
        Example.Start();
    }

    /// <summary>
    /// Found anew on every read, so after a level reload it returns whichever object is then named
    /// Ball.
    /// </summary>
    static GameObject Ball
    {
        get { return GameObject.Find("Ball"); }
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Example.Play(line);
        }
    }

    static int Lives()
    {
        // Counts only active objects named "life" that are direct children of the main camera.
        // Level start gives 3, each death removes one, and the reload after the third death brings
        // back 3.
        return Engine.ActiveObjects().Count(g => g.name == "life" && g.transform.parent == Camera.main.transform);
    }

    int Count(string text)
    {
        // Matches over everything printed since the test began, so earlier sounds add up. The text
        // is a regex, so a "." in it matches any character.
        return Regex.Matches(Output, text).Count;
    }

    [Fact]
    public void LevelStartShowsTheHudAndUnlocksTheRun()
    {
        Assert.Equal(3, Lives());
        foreach (string hud in new[] { "currentTimeText", "guidiamond", "guikey", "currentLevelText" })
        {
            Assert.Same(Camera.main.transform, GameObject.Find(hud).transform.parent);
        }
        Assert.Equal("w1l1", GameObject.Find("currentLevelText").GetComponent<TextMesh>().text);
        Assert.Equal(1, Count("music musicWorld1"));
        foreach (string unlock in new[] { "w1l1", "currenttimebonus", "currentnojumps", "currentcollected" })
        {
            Assert.True(UnlockManager.CheckUnlocked(unlock));
        }
        Assert.Equal("p_bounceParticle1", Ball.GetComponent<playerScript>().bounceParticle.name);
    }

    [Fact]
    public void LandingHoldsTheBallAndSpinsThePlanet()
    {
        GameObject planet = GameObject.Find("planet1");
        // Starting from -90 shows that landing sets the spin itself: afterwards z is +90, not the
        // planet's own value.
        planet.GetComponent<Rotate>().rotationVector = new Vector3(0, 0, -90);
        Play("wait 1", "touch planet1");

        Assert.Equal(2.5f, (Ball.transform.position - planet.transform.position).magnitude, 3);
        Assert.Same(planet.transform, Ball.transform.parent);
        Assert.True(Ball.rigidbody.isKinematic);
        // Falling on it from above turns it counter-clockwise.
        Assert.True(planet.GetComponent<Rotate>().spinning);
        Assert.Equal(90, planet.GetComponent<Rotate>().rotationVector.z);
        Assert.Equal(1, planet.renderer.material.color.r);
        // The expected turn is taken about the world origin, so this check needs planet1 there. At
        // 90 degrees a second for one second, a point (x, y) should move to (-y, x).
        Vector3 before = Ball.transform.position;

        Play("wait 1");

        // It rode a quarter turn, faded back to its colour, and a second touch is skipped.
        Vector3 turned = Quaternion.Euler(0, 0, 90) * before;
        Assert.Equal(turned.x, Ball.transform.position.x, 2);
        Assert.Equal(turned.y, Ball.transform.position.y, 2);
        Assert.InRange(planet.renderer.material.color.r, 0.2f, 0.3f);
        Play("touch planet1");
        // The touch while already held plays no second soundPlanetOn.
        Assert.Equal(1, Count("soundPlanetOn"));
    }

    [Fact]
    public void TapLaunchesFromAPlanetThenBoostsOncePerFlight()
    {
        playerScript player = Ball.GetComponent<playerScript>();
        // A tap before any landing launches nothing, so no soundPlanetOff is printed.
        Play("tap");
        Assert.Equal(0, Count("soundPlanetOff"));

        // Launching from the planet starts the run timer but keeps currentnojumps, so a launch
        // does not count as a jump.
        Play("touch planet1", "tap");
        // 90 degrees a second at radius 2.
        Assert.Equal(Mathf.PI, player.currentVelocity.magnitude, 3);
        Assert.True(player.timeStarted);
        Assert.True(UnlockManager.CheckUnlocked("currentnojumps"));

        // Only one of the two taps in flight boosts: soundPlanetOff goes from 1 to 2, not 3. That
        // boost pushes the velocity past (10.5, 16.5) and locks currentnojumps.
        Play("tap", "tap");
        Assert.True(Ball.rigidbody.velocity.x > 10.5f && Ball.rigidbody.velocity.y > 16.5f);
        Assert.False(UnlockManager.CheckUnlocked("currentnojumps"));
        Assert.Equal(2, Count("soundPlanetOff"));
    }

    [Fact]
    public void PickupsHideAndShowTheirIcons()
    {
        // Each pickup hides its world object and shows its HUD icon. The key also hides the lock.
        Play("touch diamond", "touch key");

        Assert.False(GameObject.Find("diamond").renderer.enabled);
        Assert.True(GameObject.Find("guidiamond").renderer.enabled);
        Assert.False(GameObject.Find("key").renderer.enabled);
        Assert.False(GameObject.Find("lock").renderer.enabled);
        Assert.True(GameObject.Find("guikey").renderer.enabled);
        Assert.Equal(1, Count("soundCollectible"));
        Assert.Equal(1, Count("soundKey"));
    }

    [Fact]
    public void FastFinishRecordsTheRunAndShowsItsBadges()
    {
        // Reaching the exit without the key ends nothing.
        Play("touch exit");
        Assert.Equal(0, Count("soundLevelEnd"));

        // Key taken, one launch and no boost, reaching the exit at once, earns reached, timebonus
        // and nojumps but not collected, since the diamond stays.
        Play("touch key", "touch planet1", "tap", "touch exit");

        Assert.Equal(1, Count("soundLevelEnd"));
        Assert.True(UnlockManager.CheckUnlocked("w1l1reached"));
        Assert.True(UnlockManager.CheckUnlocked("w1l1timebonus"));
        Assert.True(UnlockManager.CheckUnlocked("w1l1nojumps"));
        Assert.False(UnlockManager.CheckUnlocked("w1l1collected"));
        Assert.True(PlayerPrefs.HasKey("w1l1time"));
        Assert.Equal("w1l1", LevelManager.LastLevelName);
        Assert.Equal(0, LevelManager.LastLevel);

        // 0.2 seconds later the reward scene is loaded. The badge of an unearned flag is not
        // found, and an earned one starts at zero scale and is full 1.5 seconds later.
        Play("wait 0.2");
        Assert.Equal("beloningsingle", Application.loadedLevelName);
        Assert.Null(GameObject.Find("w1l1collected"));
        Assert.Equal(Vector3.zero, GameObject.Find("w1l1nojumps").transform.localScale);
        Play("wait 1.5");
        Assert.Equal(1, GameObject.Find("w1l1timebonus").transform.localScale.x);
    }

    [Fact]
    public void SlowFinishWithBoostAndDiamondInALevelWithoutKey()
    {
        Action<string> build = Engine.BuildScene;
        // Keeps the old builder so the level is built as usual, then turns the key off, and
        // reloads to apply it.
        Engine.BuildScene = name => { build(name); if (name == Example.Level) GameObject.Find("key").SetActive(false); };
        Application.LoadLevel(Example.Level);
        // The boost locks nojumps, the 10.2 second wait loses the time bonus, and the diamond
        // earns collected.
        Play("wait 0.04", "touch planet1", "tap", "tap", "touch planet2", "wait 10.2", "touch diamond", "touch exit");

        Assert.False(GameObject.Find("guikey").renderer.enabled);
        Assert.False(UnlockManager.CheckUnlocked("w1l1timebonus"));
        Assert.False(UnlockManager.CheckUnlocked("w1l1nojumps"));
        Assert.True(UnlockManager.CheckUnlocked("w1l1collected"));
        Play("wait 0.2");
        Assert.NotNull(GameObject.Find("w1l1collected"));
        Assert.Null(GameObject.Find("w1l1timebonus"));
    }

    [Fact]
    public void DeathCostsALifeAndTheThirdReloads()
    {
        // A death takes one of three lives, puts the ball back at x 0 and a height of 7.5 to 8,
        // and shows the collected diamond again.
        Play("touch diamond", "touch deathzone");
        Assert.Equal(2, Lives());
        Assert.Equal(0, Ball.transform.position.x);
        Assert.InRange(Ball.transform.position.y, 7.5f, 8);
        Assert.True(GameObject.Find("diamond").renderer.enabled);

        // Falls below dieHeight after leaving planet1: back one unit left of it.
        Play("touch planet1", "tap", "wait 3");
        Assert.Equal(1, Lives());
        Assert.Equal(-1, Ball.transform.position.x, 3);

        // The third death and one 0.02 second frame reload the level, so lives are 3 again and the
        // ball is back near height 8.
        Play("touch deathzone", "wait 0.02");
        Assert.Equal(3, Lives());
        Assert.Equal(8, Ball.transform.position.y, 1);
    }

    [Fact]
    public void CameraFollowsAndTimerShowsTenths()
    {
        // The timer text stays empty until the run starts.
        Assert.Equal("", GameObject.Find("currentTimeText").GetComponent<TextMesh>().text);
        Play("touch planet2", "wait 4");
        Assert.Equal(8, Camera.main.transform.position.x, 1);
        Assert.Equal(0, Camera.main.transform.position.y);

        // One second after launch the timer reads "1.0", with one decimal.
        Play("tap", "wait 1");
        Assert.Equal("1.0", GameObject.Find("currentTimeText").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void BounceSoundsByImpactAndLeavesAParticle()
    {
        Vector3 at = Ball.transform.position;
        // A bump of 20 sounds the bounce at volume 0.6 and leaves a particle at about the ball's
        // height.
        Play("bump 20");

        Assert.Equal(1, Count("sound soundBounce at volume 0.6\n"));
        Assert.Equal(at.y, GameObject.Find("p_bounceParticle1").transform.position.y, 1);
    }
}
