using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state: one at a time, each on a clean scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays on a clean scene of the example, reads what it printed, and puts back the files it wrote.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected static readonly string SettingsFile = Application.dataPath + "/../settings.cfg";
    private const string ShippedSettings = "enableSecondScreenDisplay=False\n";
    protected static readonly string LockFile = Application.dataPath + "/../1.0.0.lock";
    private readonly StringWriter output = new();
    private readonly TextWriter console = Console.Out;
    protected readonly GameScene Scene;

    protected SceneTest()
    {
        File.WriteAllText(SettingsFile, ShippedSettings);
        File.Delete(LockFile);
        Console.SetOut(output);
        Scene = new GameScene();
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Scene.Command(line);
        }
    }

    protected int Printed(string text) => output.ToString().Split('\n').Count(l => l.Contains(text));

    protected static Vector3[] Boxes() =>
        UnityEngine.Object.FindObjectsOfType<BoxesMovesBehaviours>().Select(b => b.transform.position).ToArray();

    public void Dispose()
    {
        Console.SetOut(console);
        File.WriteAllText(SettingsFile, ShippedSettings);
        File.Delete(LockFile);
    }
}
