using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine's stand-in keeps static state, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from clean PlayerPrefs and time, no scene (unloading it removes the menu's
/// listeners), and an empty log.
/// </summary>
public abstract class SceneTest
{
    readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Host.Unload();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Time.time = 0;
        GBNHZinit.isLoaded = false;
        Console.SetOut(log);
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static Collider Collider(string name) => GameObject.Find(name).GetComponent<Collider>();

    /// <summary>
    /// How many times the line stands in the log.
    /// </summary>
    protected int Logged(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);
}
