// The start: does the engine's part that the game's scenes would, for one level and the reward
// scene, and plays them from what the engine would report, a line at a time on standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// Built under this name, index 0 of Engine.Levels; any name but the reward scene's gets the
    /// same layout from BuildLevel.
    /// </summary>
    public const string Level = "w1l1";
    /// <summary>
    /// Seconds per simulated frame; wait turns seconds into frames with it.
    /// </summary>
    public const float Frame = 0.02f;

    public static void Main()
    {
        Start();
        string line;
        // ReadLine gives null at end of input, which ends the run; every line, even an empty one,
        // is played and then the active scene is printed.
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Report();
        }
    }

    /// <summary>
    /// As a first scene would: the objects kept across loads, the build's levels, and the level
    /// loaded and started.
    /// </summary>
    public static void Start()
    {
        // Sounds and Music exist before any load; their scripts' Awake runs at the start of the
        // first Step, before the load at its end drops each object not marked kept, so
        // musicScript's DontDestroyOnLoad lets Music survive it.
        GameObject sounds = new GameObject("Sounds");
        sounds.AddComponent<AudioSource>();
        soundScript soundScript1 = sounds.AddComponent<soundScript>();
        soundScript1.soundCollectible = Clip("soundCollectible");
        soundScript1.soundLevelEnd = Clip("soundLevelEnd");
        soundScript1.soundKey = Clip("soundKey");
        soundScript1.soundPlanetOn = Clip("soundPlanetOn");
        soundScript1.soundPlanetOff = Clip("soundPlanetOff");
        soundScript1.soundBounce = Clip("soundBounce");

        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        musicScript musicScript1 = music.AddComponent<musicScript>();
        musicScript1.musicWorld1 = Clip("musicWorld1");
        musicScript1.musicWorld2 = Clip("musicWorld2");
        musicScript1.musicWorld3 = Clip("musicWorld3");
        musicScript1.musicWorld4 = Clip("musicWorld4");

        // The order sets the indexes, level 0 and reward scene 1, which Application.LoadLevel(int)
        // and loadedLevel go by.
        Engine.Levels.Add(Level);
        Engine.Levels.Add("beloningsingle");
        Engine.BuildScene = Build;
        // This only records the name: the first Step builds the level after its updates, and the
        // second runs Awake and Start of the scripts just built.
        Application.LoadLevel(Level);
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    /// <summary>
    /// wait S, tap, touch NAME, leave or bump SPEED; each but wait is followed by one frame.
    /// </summary>
    public static void Play(string line)
    {
        // Words are split on single spaces; an unknown or empty command just runs one frame, and
        // every command but wait needs an active object named Ball.
        string[] words = line.Split(' ');
        GameObject ball = GameObject.Find("Ball");
        int frames = 1;
        if (words[0] == "wait")
        {
            // Seconds are read with a dot whatever the locale and rounded to frames: wait 1 gives
            // 1 / 0.02 = 50 frames, and wait 0.01 gives 0.5, which Math.Round takes to the even 0,
            // so no frame runs.
            frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame);
        }
        else if (words[0] == "tap")
        {
            ball.SendMessage("ReleaseFromPlanet");
        }
        else if (words[0] == "touch")
        {
            // The named object must exist and be active, as Find skips inactive ones; its collider
            // is the argument.
            ball.SendMessage("OnTriggerEnter", GameObject.Find(words[1]).collider);
        }
        else if (words[0] == "leave")
        {
            // With no argument, a handler that takes one parameter gets null.
            ball.SendMessage("OnTriggerExit");
        }
        else if (words[0] == "bump")
        {
            ball.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0, 0) });
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(Frame);
        }
    }

    public static void Report()
    {
        foreach (GameObject g in Engine.ActiveObjects())
        {
            string line = g.name + " " + g.transform.position;
            // Only x is checked and printed, with two decimals, so a planet of scale 4 shows as
            // scale 4.00.
            if (g.transform.localScale.x != 1)
            {
                line += " scale " + g.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture);
            }
            TextMesh text = g.GetComponent<TextMesh>();
            if (text != null && text.text != "")
            {
                line += " \"" + text.text + "\"";
            }
            if (g.renderer != null && !g.renderer.enabled)
            {
                line += " hidden";
            }
            Console.WriteLine(line);
        }
        Console.WriteLine();
    }

    /// <summary>
    /// Engine.BuildScene calls this on every load with the level's name.
    /// </summary>
    static void Build(string name)
    {
        if (name == "beloningsingle")
        {
            BuildReward();
        }
        else
        {
            BuildLevel();
        }
    }

    static void BuildLevel()
    {
        GameObject camera = new GameObject("Main Camera");
        // The tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -30);
        camera.AddComponent<Camera>();
        camera.AddComponent<ZoomCamera>();

        GameObject ball = new GameObject("Ball");
        ball.transform.position = new Vector3(0, 8, 0);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        playerScript player = ball.AddComponent<playerScript>();
        // Resources.Load returns Object, so the prefab is cast to GameObject to reach its
        // transform.
        player.boostPrefab = ((GameObject)Resources.Load("boost")).transform;
        player.burnPrefab = ((GameObject)Resources.Load("burn")).transform;
        player.boomPrefab = ((GameObject)Resources.Load("boom")).transform;

        Planet("planet1", 0, 0, 4, 90);
        Planet("planet2", 8, 2, 4, -90);
        Planet("planet3", 16, 0, 6, 90).AddComponent<UpDownBobber>();

        // lock and exit share the point (24, 2) and differ only by tag.
        Thing("diamond", "collect", 4, 6);
        Thing("key", "key", 12, 8);
        Thing("lock", "lock", 24, 2);
        Thing("exit", "end", 24, 2);
        Thing("deathzone", "Death", 12, -15);

        GameObject comet = new GameObject("comet");
        comet.transform.position = new Vector3(40, 20, 10);
        MovingObject movingObject = comet.AddComponent<MovingObject>();
        movingObject.speedx = -0.05f;
        movingObject.speedy = 0;
        movingObject.speedz = 0;

        // AddComponent returns the script, whose transform is the new object's, so the position is
        // set after the script is added.
        new GameObject("cloud1").AddComponent<MoveLeft>().transform.position = new Vector3(10, 15, 20);
        new GameObject("cloud2").AddComponent<MoveRight>().transform.position = new Vector3(-10, 12, 20);
    }

    static void BuildReward()
    {
        new GameObject("scoreText").AddComponent<TextMesh>().gameObject.AddComponent<textmaybe>();
        new GameObject("scoreText1").AddComponent<TextMesh>().gameObject.AddComponent<textmaybe1>();
        new GameObject("greetingText").AddComponent<TextMesh>().gameObject.AddComponent<textmaybe2>();
        new GameObject("tipText").AddComponent<TextMesh>().gameObject.AddComponent<textrandom>();

        string[] badges = { "collected", "timebonus", "nojumps" };
        for (int i = 0; i < badges.Length; i++)
        {
            // Badges are named by LastLevelName plus a suffix, so with w1l1 they are
            // w1l1collected, w1l1timebonus and w1l1nojumps, at x 0, 4 and 8.
            GameObject badge = Thing(LevelManager.LastLevelName + badges[i], "Untagged", 4 * i, 5);
            badge.AddComponent<unlockableItem>().wait = true;
        }

        Thing("w1l2", "Planet", 0, -5).AddComponent<unlockableItem>();
    }

    static GameObject Planet(string name, float x, float y, float scale, float turn)
    {
        // Thing gives the planet its Renderer, which the color line needs.
        GameObject planet = Thing(name, "Planet", x, y);
        planet.transform.localScale = new Vector3(scale, scale, scale);
        planet.renderer.material.color = new Color(0.2f, 0.4f, 0.9f);
        // Rotate turns only while its spinning flag is set, and it is not set here.
        planet.AddComponent<Rotate>().rotationVector = new Vector3(0, 0, turn);
        return planet;
    }

    static GameObject Thing(string name, string tag, float x, float y)
    {
        GameObject thing = new GameObject(name);
        thing.tag = tag;
        thing.transform.position = new Vector3(x, y, 0);
        // Every thing gets a Collider and a Renderer and sits at z 0.
        thing.AddComponent<Collider>();
        thing.AddComponent<Renderer>();
        return thing;
    }

    static AudioClip Clip(string name)
    {
        // The clip carries only its name, which AudioSource prints when it plays.
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }
}
