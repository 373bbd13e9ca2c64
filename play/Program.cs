// The game's start, doing Unity's part: it registers the scenes, loads scene 0, runs frames of 1/60 s and
// turns each typed line into what a player does (the commands are in the README).
using System;
using System.Globalization;
using System.Linq;
using AnimationOrTween;
using UnityEngine;

public static class Program
{
    const float Frame = 1f / 60f;

    public static void Main()
    {
        // Registration comes first because LoadLevel(0) only records the pending index. The first
        // Frame then starts and updates nothing, and at its end it builds scene 0 and wakes it.
        // The scene's Start calls wait for the next frame.
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame(Frame);
        string line;
        // The loop ends at the end of input or on the exact line "quit". Other commands go on
        // running frames only through touch and wait.
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            // Runs of spaces count as one separator, so "tilt   0.5" still gives two words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // This is null on screens without a MenuManager. The fx, music and default cases fall
            // back on that.
            var menu = Engine.All<MenuManager>().FirstOrDefault();
            switch (words[0])
            {
                // Substring(5) drops the word "alert" but keeps the rest of the line, spaces
                // included. For example, "alert  Not now" presses the button "Not now".
                case "alert": EtceteraAndroidManager.alertButtonClicked(line.Substring(5).Trim()); break;
                // Clearing first means at most one arrow is held. "straight" only clears.
                case "left": Input.held.Clear(); Input.held.Add(KeyCode.LeftArrow); break;
                case "right": Input.held.Clear(); Input.held.Add(KeyCode.RightArrow); break;
                case "straight": Input.held.Clear(); break;
                // Only x is set, which is the axis InputManager reads.
                case "tilt": Input.acceleration = new Vector3(Number(words[1]), 0, 0); break;
                case "touch":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    Input.tapped = true;
                    // The tap flag is cleared at the end of every Frame. Running one frame here
                    // lets exactly one round of Update see the tap.
                    Engine.Frame(Frame);
                    break;
                case "fx":
                case "music":
                    if (!menu) break;
                    (words[0] == "fx" ? menu.FXSlider : menu.musicSlider).sliderValue = Number(words[1]);
                    // The slider value is set before the message, so the handler reads the new
                    // value.
                    menu.gameObject.SendMessage(words[0] == "fx" ? "OnFXSliderChange" : "OnMusicSliderChange");
                    break;
                // The number is in seconds, for example "wait 1" runs 60 frames of 1/60 s.
                case "wait": Engine.Run(Number(words[1])); break;
                case "show": Show(); break;
                default:
                    // Any other word is sent as a method name, to the menu when one exists and
                    // otherwise to the first GameManager.
                    MonoBehaviour handler = menu ?? (MonoBehaviour)Engine.All<GameManager>().FirstOrDefault();
                    if (handler) handler.gameObject.SendMessage(words[0]);
                    else Console.WriteLine("No buttons on this screen yet.");
                    break;
            }
        }
    }

    /// <summary>
    /// The invariant culture means "0.5" parses in any locale. Text that isn't a number throws
    /// FormatException.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.scene);
        // A screen counts as shown when its TweenPosition was last played forward.
        Console.WriteLine("screens shown: " + string.Join(", ", Engine.All<TweenPosition>().Where(t => t.direction == Direction.Forward).Select(t => t.name)));
        foreach (var label in Engine.All<UILabel>()) Console.WriteLine("label " + label.name + ": " + label.text);
        foreach (var sprite in Engine.All<UISprite>().Where(s => s.spriteName != "")) Console.WriteLine("sprite " + sprite.name + ": " + sprite.spriteName);
        // Only objects that are themselves active and named adsButton, or starting with "price",
        // are listed.
        Console.WriteLine("buttons shown: " + string.Join(", ", Engine.All<Transform>().Where(t => t.gameObject.activeSelf && (t.name == "adsButton" || t.name.StartsWith("price"))).Select(t => t.name)));
        foreach (var slider in Engine.All<UISlider>()) Console.WriteLine("slider " + slider.name + ": " + slider.sliderValue);
        var game = Engine.All<GameManager>().FirstOrDefault();
        if (game) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "road: {0}, sun {1:0.##}, {2}", game.roadRenderer.material.mainTexture.name, game.sun.intensity, game.rainSystem.isPlaying ? "rain falling" : "no rain"));
        if (Player.Instance) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "car {0}{1}, x: {2:F2}, time left: {3:F2}", Player.Instance.name, Player.Instance.invisibilityAura.enabled ? ", invisible" : "", Player.Instance.transform.position.x, Player.Instance.CheckTime));
    }
}
