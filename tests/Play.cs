using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with the host's own commands.</summary>
static class Play {
    static Play() => Scenes.Register();

    /// <summary>Loads a scene with these saved prefs ("key=value").</summary>
    public static void Open(int scene, params string[] prefs) {
        Engine.OpenPrefs(null);
        foreach (var kv in prefs.Select(p => p.Split('='))) PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
        UnityEngine.Random.InitState(7);
        Engine.Load(scene);
    }

    /// <summary>A map whose every block has this layout, run started.</summary>
    public static void Map(ItemType[] left, ItemType[] center, ItemType[] right, params string[] prefs) {
        Open(1, prefs);
        Layout(left, center, right);
        Do("tap");
    }

    /// <summary>Gives every block of the map just loaded this layout.</summary>
    public static void Layout(ItemType[] left, ItemType[] center, ItemType[] right) {
        var block = BlockManager.instance.blocks[0];
        var layout = block.GetComponent<BlockScript>();
        (layout.leftLaneItem, layout.centerLaneItem, layout.rightLaneItem) = (left, center, right);
        BlockManager.instance.blocks = new[] { block };
    }

    public static readonly ItemType[] Free = new ItemType[3];

    /// <summary>Runs host commands; returns what the game printed.</summary>
    public static string Do(params string[] commands) {
        var output = new StringWriter();
        var was = Console.Out;
        Console.SetOut(output);
        try {
            foreach (var c in commands) Assert.Null(Host.Run(c));
        } finally {
            Console.SetOut(was);
        }
        return output.ToString();
    }

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

    public static Vector3 Runner => PlayerScript.instance.transform.position;

    /// <summary>Takes an object from a pool, as BlockScript does, and stands it this far ahead in a lane.</summary>
    public static GameObject Put(ObjectPooling pool, int lane, float ahead, float y = 0) {
        var o = pool.GetObject();
        o.transform.position = new Vector3(GameManager.instance.lanePositions[lane], y, Runner.z + ahead);
        o.SetActive(true);
        return o;
    }

    public static ObjectPoolingManager Pools => ObjectPoolingManager.instance;
}
