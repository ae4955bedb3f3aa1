using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host program's scenes through the commands a user types, and reads what a player
/// would see or hear.
/// </summary>
public abstract class Play
{
    int mark;

    protected void Load(string scene, int width = 1280, int height = 720, string config = null)
    {
        Host.Output = null;
        UnityEngine.Random.InitState(7);
        Functions.audioOff = false;
        TitleLogic.onInformation = false;
        Environment.SetEnvironmentVariable(Firebase.RemoteConfig.FirebaseRemoteConfig.FileVariable, config);
        Commands.Start(scene, width, height);
        mark = Host.Log.Count;
    }

    /// <summary>
    /// The remote config's file, holding the given lines.
    /// </summary>
    protected static string Config(string lines)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, lines);
        return file;
    }

    /// <summary>
    /// Runs typed commands; Printed then looks at what they printed.
    /// </summary>
    protected void Run(params string[] lines)
    {
        mark = Host.Log.Count;
        foreach (string line in lines)
            Commands.Execute(line);
    }

    protected bool Printed(string text)
    {
        return Count(text) > 0;
    }

    protected int Count(string text)
    {
        return Host.Log.Skip(mark).Count(l => l.Contains(text));
    }

    /// <summary>
    /// Waits for a line that the remote config's worker thread prints after the scene loaded.
    /// </summary>
    protected bool Awaited(string text)
    {
        Host.RunFrame();
        for (int i = 0; i < 500 && !Printed(text); i++)
            Thread.Sleep(10);
        // The thread goes on a moment after the line, to the ads it turns on.
        Thread.Sleep(50);
        return Printed(text);
    }

    protected static bool Near(Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a, b) < 0.01f;
    }

    protected static GameObject Find(string name)
    {
        return Host.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected static Transform[] Children(string name)
    {
        Transform t = Find(name).transform;
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
    }

    protected static Interact Door(string name)
    {
        return Get<Interact>(name);
    }

    protected static float Yaw(string name)
    {
        return Find(name).transform.eulerAngles.y;
    }
}
