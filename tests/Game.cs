using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AnimationOrTween;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game on play/'s scenes as the player does, from a clean state.</summary>
public static class Game
{
    public const float Dt = 1f / 60f;
    public static StringWriter Out;
    static readonly FieldInfo[] staticsFields = typeof(Statics).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral).ToArray();
    static readonly object[] firstValues = staticsFields.Select(f => f.GetValue(null)).ToArray();

    /// <summary>No world, no saved data, Statics as at first start.</summary>
    public static void Clean()
    {
        Engine.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "RetroRacingTests.txt");
        PlayerPrefs.DeleteAll();
        for (int i = 0; i < staticsFields.Length; i++) staticsFields[i].SetValue(null, firstValues[i]);
        Application.platform = RuntimePlatform.Android;
        EtceteraAndroid.alert = null;
        Console.SetOut(Out = new StringWriter());
    }

    /// <summary>Loads scene 0 and runs its first frame.</summary>
    public static void Boot()
    {
        Clean();
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame(Dt);
    }

    /// <summary>Boots into the menu, once its choices are set.</summary>
    public static MenuManager Menu()
    {
        Boot();
        Engine.Run(2.5f);
        return Engine.All<MenuManager>().Single();
    }

    /// <summary>From the menu, PlayNow into a run, once the game's choices are set.</summary>
    public static GameManager Play()
    {
        Press("PlayNow");
        Engine.Run(1.8f);
        return Engine.All<GameManager>().Single();
    }

    /// <summary>Taps an NGUI button: the handler's name goes to the scene's MenuManager or GameManager.</summary>
    public static void Press(string handler)
    {
        ((MonoBehaviour)Engine.All<MenuManager>().FirstOrDefault() ?? Engine.All<GameManager>().Single()).gameObject.SendMessage(handler);
    }

    public static void Tap(GUITexture texture)
    {
        Input.mousePosition = new Vector3(texture.pixelInset.x + 1, texture.pixelInset.y + 1, 0);
        Input.tapped = true;
        Engine.Frame(Dt);
    }

    /// <summary>Sends a copy of the level's pick-up or traffic car of that name onto the car, and runs a frame.</summary>
    public static void Drop(string name)
    {
        var level = LevelManager.Instance;
        var element = (PowerUp)UnityEngine.Object.Instantiate(name == "Enemy" ? level.enemy : level.pickUps.Single(p => p.name == name));
        element.Activate(Player.Instance.transform.position);
        Engine.Frame(Dt);
    }

    public static bool Shown(TweenPosition[] screen) { return screen[0].direction == Direction.Forward; }

    public static string[] Alert { get { return EtceteraAndroid.alert; } }
}
