// Helpers shared by the tests: the engine runs one scene at a time, so the tests run one at a time.
using System.Collections.Generic;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    /// <summary>An empty scene of the given name (the engine is reset).</summary>
    public static void Empty(string name = "Test")
    {
        Host.Reset(name);
        // Error output is discarded so engine messages do not clutter the test run.
        System.Console.SetError(System.IO.TextWriter.Null);
    }

    /// <summary>The example's level, with what `build` adds to its scene, run until the heroes have spawned
    /// and landed with Ada active; then, unless `nature` is false, Q switches to Nature as a player would.</summary>
    public static PlayerManager Level(System.Action build = null, bool nature = true)
    {
        global::Level.Start();
        build?.Invoke();
        // Error output is discarded again after the level and `build` have run, so the frames
        // below also write nothing to it.
        System.Console.SetError(System.IO.TextWriter.Null);
        Host.Frames(30);
        if (nature)
        {
            Host.Press(KeyCode.Q);
            Host.Frames(3);
        }
        return Object.FindObjectOfType<PlayerManager>();
    }

    /// <summary>The active hero.</summary>
    public static PlayerController Hero(PlayerManager p) => p.charActive == 0 ? p.ada : (PlayerController)p.nature;

    static GameObject prefabs;

    /// <summary>A prefab: inactive under a container, as Level.cs holds them.</summary>
    public static GameObject Prefab(string name, Vector3 at = default)
    {
        // The inactive container keeps its children from running their own Awake or Start.
        // `!prefabs` is also true for a destroyed object, so a container lost with an earlier
        // scene is made again.
        if (!prefabs) { prefabs = new GameObject("Prefabs"); prefabs.SetActive(false); }
        return global::Level.Child(prefabs, name, null, at);
    }

    public static T Get<T>(object target, string field) =>
        (T)global::Level.Field(target.GetType(), field).GetValue(target);
}

/// <summary>Reads the commands InputManager gives, frame by frame, as GameManager does.</summary>
public class CommandProbe : MonoBehaviour
{
    public InputManager input;
    public int device;
    public List<List<string>> frames = new List<List<string>>();

    void Update()
    {
        var types = new List<string>();
        foreach (Command c in input.CheckCommands(device)) types.Add(c.type);
        // An empty list is still added, so the index of `frames` matches the number of frames run.
        frames.Add(types);
    }
}
