using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the example's scene.
public abstract class SceneTest
{
    protected readonly Demo demo = Demo.Build();
    protected Player player => demo.player.GetComponent<Player>();

    protected static void Frames(int count, params KeyCode[] held)
    {
        for (int i = 0; i < count; i++) Engine.Frame(held);
    }

    // Held for one frame, released in the next.
    protected static void Press(KeyCode key)
    {
        Engine.Frame(key);
        Engine.Frame();
    }

    protected static bool Alive(GameObject g) => Engine.Scene().Contains(g);

    // A letter cloned from its prefab and put on the target for a frame.
    protected GameObject Shoot(char letter, GameObject at)
    {
        var clone = UnityEngine.Object.Instantiate(demo.manager.alphaObjs[letter - 'A'], null);
        clone.transform.position = at.transform.position;
        Engine.Frame();
        return clone;
    }

    protected static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
