/*
 * Runs the game as a text console. It loads the main menu and runs one frame so every Start has
 * run, then turns each input line into frames on the engine host and prints what the scene shows
 * afterwards. The held field keeps the button state between commands, so a wait runs its frames
 * with the button as the last press or release left it. A click calls the first active menu or
 * sound component it finds and then runs a short burst of frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The start: loads "Main Menu", runs the frames from typed commands and prints what the screen shows.
public static class Program
{
    static bool held;

    public static void Main()
    {
        // Invariant culture makes wait accept a dot as the decimal mark and keeps printed numbers
        // such as 1.50 the same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Player.Load("Main Menu");
        Player.Frame(held);
        Show();
        string line;
        // Reading stops at end of input or once a command has made the game quit; a blank line is
        // skipped without running a frame.
        while (!Player.Quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (!Command(words))
            {
                Console.WriteLine("Unknown command: " + line.Trim() + " (press, release, wait S, click Play|Exit|Mute)");
                continue;
            }
            if (Player.Quit) Console.WriteLine("The game quit.");
            else Show();
        }
    }

    static bool Command(string[] words)
    {
        if (words.Length == 1 && (words[0] == "press" || words[0] == "release"))
        {
            held = words[0] == "press";
            Player.Frame(held);
            return true;
        }
        // wait S runs Math.Round(S × 60) frames, so wait 1.5 runs 90; a wait whose number does not
        // parse falls through and is reported as an unknown command.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
        {
            Player.Run(seconds, held);
            return true;
        }
        if (words.Length != 2 || words[0] != "click") return false;
        MainMenuController menu = Object.FindObjectsOfType<MainMenuController>().FirstOrDefault();
        SoundControl sound = Object.FindObjectsOfType<SoundControl>().FirstOrDefault();
        // A known button name with no matching active component only prints a notice, but it still
        // counts as a command and runs frames.
        if (words[1] == "Play" && menu != null) menu.LoadLevelOne();
        else if (words[1] == "Exit" && menu != null) menu.ExitGame();
        else if (words[1] == "Mute" && sound != null) sound.muteCheck();
        else if (words[1] != "Play" && words[1] != "Exit" && words[1] != "Mute") return false;
        else Console.WriteLine("No " + words[1] + " button in this scene.");
        // Six frames (0.1 × 60) let a requested scene load, which the host applies at the end of a
        // frame, and let the click's first effects show before the printout.
        Player.Run(0.1f, held);
        return true;
    }

    static string Text(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<Text>().text;

    static void Show()
    {
        Console.WriteLine($"== {Player.Scene}, {Time.time:0.00} s");
        if (Player.Scene == "LevelOne")
        {
            GameObject instructions = GameObject.FindGameObjectWithTag("Instructions");
            Console.WriteLine($"Score {Text("Score")}  Lives {Text("Lives")}  Balloons left {Text("BalloonsLeft")}  Multiplier {Text("Multiplier")}");
            Console.WriteLine($"Instructions \"{Text("Instructions").Replace("\n", " ")}\" alpha {instructions.GetComponent<CanvasGroup>().alpha:0.00}");
            // The full object list is searched because the tag lookup skips inactive objects, and
            // this object must be found whether it is active or not.
            bool popped = Player.Objects.Single(g => g.name == "PenguinPop").activeSelf;
            // The bar's x scale times ten is the power shown, so a scale of 6.2 prints 62.
            Console.WriteLine($"Power bar {GameObject.FindGameObjectWithTag("PowerBar").transform.localScale.x * 10:0}  "
                + $"Penguin {GameObject.FindGameObjectWithTag("Penguin").GetComponent<Animator>().runtimeAnimatorController.name}"
                + (popped ? "  popped penguin shows" : ""));
            foreach (HitBall ball in Object.FindObjectsOfType<HitBall>())
            {
                Console.WriteLine($"Ball at ({ball.transform.position.x:0.0}, {ball.transform.position.y:0.0}), scale {ball.transform.localScale.x}");
            }
        }
        foreach (BasicBalloon balloon in Object.FindObjectsOfType<BasicBalloon>())
        {
            Vector3 p = balloon.transform.position;
            // A balloon is reported as popped once its CircleCollider2D is gone.
            string popped = balloon.GetComponent<CircleCollider2D>() == null ? ", popped" : "";
            Console.WriteLine($"Balloon {balloon.CurrentBalloonType} at ({p.x:0.0}, {p.y:0.0}, {p.z}){popped}");
        }
        // Mute is read back from the button image: any non-null override sprite counts as muted.
        bool muted = GameObject.FindGameObjectWithTag("MuteButton").GetComponent<Button>().image.overrideSprite != null;
        Console.WriteLine("Mute button: " + (muted ? "muted image (sound off)" : "sound on"));
    }
}
