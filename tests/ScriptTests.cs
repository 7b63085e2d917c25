/*
 * Tests single scripts in small scenes built from bare GameObjects, without loading the example
 * level. The scripts covered are rotation and motion, the camera zoom, sound and music, reward
 * texts and unlockable items. Each test adds just the objects and components its scripts need,
 * then advances fixed 0.02 second frames with Steps and checks the result.
 */
using System;
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest
{
    /// <summary>
    /// Places the new object on the y axis at height y, with x and z at 0.
    /// </summary>
    static GameObject Make(string name, float y)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(0, y, 0);
        return made;
    }

    [Fact]
    public void SceneMotionMovesEachFrame()
    {
        GameObject camera = Make("camera", 0);
        // The tag lets Camera.main find this camera, whose field of view ZoomCamera changes.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<ZoomCamera>();
        Rotate spinning = Make("spinning", 0).AddComponent<Rotate>();
        spinning.rotationVector = new Vector3(0, 0, 90);
        spinning.spinning = true;
        Make("still", 0).AddComponent<Rotate>().rotationVector = new Vector3(0, 0, 90);
        MoveLeft left = Make("left", 0).AddComponent<MoveLeft>();
        MoveRight right = Make("right", 0).AddComponent<MoveRight>();
        MovingObject comet = Make("comet", 0).AddComponent<MovingObject>();
        UpDownBobber bobber = Make("bobber", 3).AddComponent<UpDownBobber>();

        // 50 frames of 0.02 seconds make one second.
        Steps(50);

        // A second at 90 degrees a second is a quarter turn; a Rotate that is not spinning stays.
        Assert.Equal(1, spinning.transform.TransformDirection(Vector3.right).y, 3);
        Assert.Equal(1, GameObject.Find("still").transform.TransformDirection(Vector3.right).x);
        // One second moves left by -1 and right by 0.5.
        Assert.Equal(-1, left.transform.position.x, 3);
        Assert.Equal(0.5f, right.transform.position.x, 3);
        Assert.Equal(new Vector3(50, 50, 50), comet.transform.position);
        // 125 degrees a second from -90, between its start height and 10 above it.
        Assert.Equal(3 + 10 * (1 + Math.Sin(35 * Math.PI / 180)) / 2, bobber.transform.position.y, 2);
        // After one second ZoomCamera has brought the field of view to 60.5.
        Assert.Equal(60.5f, Camera.main.fieldOfView, 3);
    }

    [Fact]
    public void SoundsAndMusicPlayTheirClipsAndAreKept()
    {
        GameObject sounds = new GameObject("Sounds");
        sounds.AddComponent<AudioSource>();
        soundScript soundScript1 = sounds.AddComponent<soundScript>();
        soundScript1.soundKey = new AudioClip { name = "keyClip" };
        soundScript1.soundBounce = new AudioClip { name = "bounceClip" };
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        musicScript musicScript1 = music.AddComponent<musicScript>();
        musicScript1.musicWorld1 = new AudioClip { name = "world1" };
        musicScript1.musicWorld3 = new AudioClip { name = "world3" };
        // An empty builder and a registered name let LoadLevel run without building anything. The
        // asserts at the end show that Sounds and Music outlive the load.
        Engine.BuildScene = name => { };
        Engine.Levels.Add("next");
        Application.LoadLevel("next");
        Steps(1);

        // playSound uses volume 0.7, "bou" selects the bounce clip, and "none" prints nothing.
        soundScript1.playSound("key");
        soundScript1.playSoundVol("bou", 0.25f);
        soundScript1.playSound("none");
        // w3l2 prints no line after w3l1, because the music is not restarted while the world stays
        // the same. w1l1 switches it back.
        musicScript1.changeMusic("w3l1");
        musicScript1.changeMusic("w3l2");
        musicScript1.changeMusic("w1l1");

        // Dropping "\r" lets the text match whatever newline the platform writes.
        Assert.Equal("sound keyClip at volume 0.7\nsound bounceClip at volume 0.25\nmusic world3 at volume 1\nmusic world1 at volume 1\n", Output.Replace("\r", ""));
        Assert.Same(sounds, GameObject.Find("Sounds"));
        Assert.Same(music, GameObject.Find("Music"));
    }

    [Fact]
    public void RewardTextsShowScoreLevelAndATip()
    {
        // The values are set before the components get their first frame in Steps(1).
        PlayerPrefs.SetInt("lastscore", 42);
        playerScript.CurrentLevel = 3;
        TextMesh score = Make("score", 0).AddComponent<TextMesh>();
        score.gameObject.AddComponent<textmaybe>();
        TextMesh score1 = Make("score1", 0).AddComponent<TextMesh>();
        score1.gameObject.AddComponent<textmaybe1>();
        TextMesh greeting = Make("greeting", 0).AddComponent<TextMesh>();
        greeting.gameObject.AddComponent<textmaybe2>();
        TextMesh tip = Make("tip", 0).AddComponent<TextMesh>();
        textrandom textrandom1 = tip.gameObject.AddComponent<textrandom>();

        Steps(1);

        Assert.Equal("You scored 42 points", score.text);
        Assert.Equal("You scored 42 points", score1.text);
        Assert.Equal("Good luck in level 3", greeting.text);
        string[] tips = { "Try not to jump!", "Timing is key!", "Be fast!", "Collect diamonds!", "Awesome!", "Follow your dreams!" };
        // The tip is picked at random, so the expected text is taken from the index the script
        // exposes.
        Assert.Equal(tips[textrandom1.TipIndex], tip.text);
    }

    [Fact]
    public void UnlockableItemsShowOnlyWhenUnlocked()
    {
        UnlockManager.Unlock("badge");
        UnlockManager.Unlock("relocked");
        // Locking after unlocking leaves relocked locked, so its item deactivates.
        UnlockManager.Lock("relocked");
        GameObject badge = Make("badge", 0);
        badge.transform.localScale = new Vector3(2, 2, 2);
        badge.AddComponent<unlockableItem>().wait = true;
        GameObject named = Make("other", 0);
        named.AddComponent<unlockableItem>().itemName = "badge";
        GameObject relocked = Make("relocked", 0);
        relocked.AddComponent<unlockableItem>();
        // A locked item tagged Planet hides itself and a lockedPlanet object appears at its
        // position, (0, 6, 0).
        GameObject planet = Make("w2l1", 6);
        planet.tag = "Planet";
        planet.AddComponent<unlockableItem>();

        Steps(1);

        Assert.True(named.active);
        Assert.False(relocked.active);
        Assert.False(planet.active);
        Assert.Equal(new Vector3(0, 6, 0), GameObject.Find("lockedPlanet").transform.position);
        Assert.Equal(Vector3.zero, badge.transform.localScale);
        // After waitTime, a tenth more each frame, then the full scale.
        Steps(55);
        Assert.Equal(1, badge.transform.localScale.x, 3);
        // At 0.2 a frame, a tenth of the full 2, the scale goes from 1 to 2 in these five frames:
        // 1 + 5 × 0.2 = 2.
        Steps(5);
        Assert.Equal(new Vector3(2, 2, 2), badge.transform.localScale);
    }
}
