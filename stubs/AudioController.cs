// Stand-in for the ClockStone audio toolkit's AudioController: keeps each category's volume (1 until set) and the
// global volume, and prints each item played with its volume. Play plays SFX, PlayMusic the music.
using System;
using System.Collections.Generic;

public static class AudioController
{
    static Dictionary<string, float> categories = new Dictionary<string, float>();
    static float global = 1;

    public static void Play(string audioID) { Print(audioID, "SFX"); }

    public static void PlayMusic(string audioID) { Print(audioID, "Music"); }

    static void Print(string audioID, string category)
    {
        Console.WriteLine("[sound] " + audioID + " at volume " + GetCategoryVolume(category) * global);
    }

    public static float GetCategoryVolume(string name)
    {
        return categories.TryGetValue(name, out float volume) ? volume : 1;
    }

    public static void SetCategoryVolume(string name, float volume) { categories[name] = volume; }

    public static float GetGlobalVolume() { return global; }

    public static void SetGlobalVolume(float volume) { global = volume; }
}
