// The start: plays Unity's part for one level and reads typed key commands, one a line:
//   press KEY | hold KEY | release KEY   (KeyCode names: A, D, Space, E, Q, F, LeftShift, ...)
//   wait N                               (frames of 0.02 s)
// After each command it prints the active scene, the active hero, its position, health and lives.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        Level.Start();
        Host.Frames(2);
        Console.WriteLine(Status());
        int reported = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            if (!Run(words))
            {
                Console.WriteLine("? " + line.Trim() + "   (press KEY | hold KEY | release KEY | wait N)");
                continue;
            }
            for (; reported < Host.LoadedScenes.Count; reported++)
                if (Host.LoadedScenes[reported] != Level.Scene) Console.WriteLine("loaded scene " + Host.LoadedScenes[reported]);
            Console.WriteLine(Status());
        }
        return 0;
    }

    static bool Run(string[] words)
    {
        if (words.Length != 2) return false;
        if (words[0] == "wait" && int.TryParse(words[1], out int frames) && frames >= 0)
        {
            Host.Frames(frames);
            return true;
        }
        if (!Enum.TryParse(words[1], true, out KeyCode key)) return false;
        switch (words[0])
        {
            case "press": Host.Press(key); Host.Frame(); return true;
            case "hold": Host.Hold(key); Host.Frame(); return true;
            case "release": Host.Release(key); Host.Frame(); return true;
        }
        return false;
    }

    public static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        PlayerManager player = UnityEngine.Object.FindObjectOfType<PlayerManager>();
        if (player == null || player.ada == null) return "scene " + scene;
        PlayerController hero = player.charActive == 0 ? (PlayerController)player.ada : player.nature;
        Vector3 p = hero.transform.position;
        return string.Format(System.Globalization.CultureInfo.InvariantCulture,
            "scene {0}  hero {1}  position ({2:F2}, {3:F2})  health {4}  lives {5}",
            scene, player.charActive == 0 ? "Ada" : "Nature", p.x, p.y, player.health, player.lives);
    }
}
