using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's world is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world, a seeded Random and an empty output.</summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Engine.Reset();
        Random.InitState(0);
        System.Console.SetOut(output);
    }

    protected static GameObject player => DungeonScene.player;

    protected static T Get<T>() => player.GetComponent<T>();

    /// <summary>The example's room, loaded, with the player put at (x, y) and the enemy away.</summary>
    protected static void Dungeon(float x = 7, float y = 2)
    {
        Engine.AddScene("Dungeon", DungeonScene.Build);
        Engine.AddScene("CustomLevel", DungeonScene.Build);
        SceneManager.LoadScene(0);
        Engine.Step();
        DungeonScene.enemy.SetActive(false);
        player.transform.position = new Vector3(x, y);
    }

    /// <summary>The example's enemy, standing still.</summary>
    protected static GameObject Foe(float x, float y)
    {
        GameObject e = DungeonScene.Enemy(x, y);
        e.GetComponent<RandomGridMovement>().randUpperBound = 1;
        return e;
    }

    protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged") =>
        DungeonScene.Make(name, x, y, tag);

    protected static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++) Engine.Step(keys);
    }

    protected static int Count(string name) => Engine.objects.Count(o => o.name == name);
}
