/*
 * Builds the two scenes in code and registers their builders with the host under the names the
 * game loads. Each builder runs inside Player.Load after the previous scene's objects are gone.
 * The balloon and golf ball templates are made as ordinary objects and then taken out of the scene
 * list with Player.Prefab, so they serve only as originals for Instantiate and get no Start,
 * Update or physics of their own. Both scenes get the camera and the mute button, and LevelOne
 * adds the ground, labels, penguin, ball spawner, balloon spawner and the life-loss line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The build settings' two scenes, built in code as the scene files would hold them. Art is named placeholders.
// The camera shows x from -17.8 to 17.8 and y from -10 to 10; the ground's top is at y -8.
public static class Scenes
{
    public static void Register()
    {
        Player.Scenes["Main Menu"] = MainMenu;
        Player.Scenes["LevelOne"] = LevelOne;
    }

    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y);
        return gameObject;
    }

    static void MainCamera()
    {
        GameObject camera = Make("Main Camera", "MainCamera");
        // Orthographic size 10 gives a half height of 10, and the host's 1920×1080 pixels give a
        // half width of 10 × 1920 / 1080 ≈ 17.8.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 10;
    }

    static BalloonSpawn Spawner(float x, float y)
    {
        // The template leaves the scene list before its components are added, and AddComponent
        // still works on it.
        GameObject balloon = Player.Prefab(Make("Balloon", "Balloon"));
        balloon.AddComponent<SpriteRenderer>();
        balloon.AddComponent<BasicBalloon>();
        balloon.AddComponent<CircleCollider2D>();
        // Kinematic keeps balloons out of the falling step, while a dynamic golf ball can still
        // collide with them, and the life-loss trigger can still report them.
        balloon.AddComponent<Rigidbody2D>().isKinematic = true;
        BalloonSpawn spawn = Make("BalloonSpawn", "BalloonSpawn", x, y).AddComponent<BalloonSpawn>();
        spawn.Balloon = balloon;
        spawn.Balloons = Sprites(" balloon");
        spawn.Pop = Sprites(" pop");
        return spawn;
    }

    /// <summary>
    /// Enum.GetNames returns the names in the order of the enum's values, so list index and balloon
    /// type line up, giving names like "blue pop".
    /// </summary>
    static List<Sprite> Sprites(string kind) => Enum.GetNames(typeof(BalloonType)).Select(colour => new Sprite(colour + kind)).ToList();

    static void MuteButton()
    {
        GameObject button = Make("MuteButton", "MuteButton", 16, 9);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        Make("Sound Control").AddComponent<SoundControl>().mutedImage = new Sprite("muted");
    }

    static void MainMenu()
    {
        MainCamera();
        // x 19 is just past the right edge at 17.8, so balloons start off screen.
        Spawner(19, 0).mainMenu = true;
        Make("Play and Exit buttons").AddComponent<MainMenuController>();
        MuteButton();
    }

    static Text Label(string tag, string text = "")
    {
        Text label = Make(tag, tag).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void LevelOne()
    {
        MainCamera();
        // A 2-high box centred at y -9 puts the ground's top at -8.
        Make("Ground", "Untagged", 0, -9).AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
        Label("Score").gameObject.AddComponent<ScoreTracking>();
        Label("Lives");
        Label("BalloonsLeft", "x00");
        Label("Multiplier", "x00");
        Label("Instructions").gameObject.AddComponent<CanvasGroup>();
        // An x scale of 0 reads as power 0.
        Make("PowerBar", "PowerBar").transform.localScale = new Vector3(0, 2, 1);
        Make("PenguinPop", "PenguinPop", -15, -7).AddComponent<SpriteRenderer>().sprite = new Sprite("popped penguin");
        GameObject penguin = Make("Penguin", "Penguin", -15, -7);
        penguin.AddComponent<Animator>();
        penguin.AddComponent<GolferMovement>().animations = new[] { "back swing", "idle", "forward swing" }
            .Select(name => new RuntimeAnimatorController(name)).ToList();
        GameObject ball = Player.Prefab(Make("GolfBall"));
        ball.AddComponent<HitBall>();
        ball.AddComponent<Rigidbody2D>();
        // Radius 0.25 makes the ball a 0.5 by 0.5 box in the physics.
        ball.AddComponent<CircleCollider2D>().radius = 0.25f;
        Make("GolfBallSpawn", "GolfBallSpawn", -14, -7.5f).AddComponent<SpawnBall>().GolfBall = ball;
        Spawner(19, -3);
        // A 0.5-wide and 40-high trigger spans the whole screen height just inside the left edge.
        // Because it is a trigger, falling bodies never land on it, and a balloon or ball entering
        // it brings the body that OnTriggerEnter2D needs.
        GameObject lifeLoss = Make("LifeLoss", "Untagged", -16.5f, 0);
        BoxCollider2D line = lifeLoss.AddComponent<BoxCollider2D>();
        line.size = new Vector2(0.5f, 40);
        line.isTrigger = true;
        lifeLoss.AddComponent<LifeLoss>();
        // The sources are only found by their tags, and the mute test expects every AudioSource in
        // the scene to follow the mute state.
        Make("Balloon pop sound", "BalloonPopSound").AddComponent<AudioSource>();
        Make("Golf swing sound", "GolfSwingSound").AddComponent<AudioSource>();
        MuteButton();
    }
}
