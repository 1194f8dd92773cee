using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: builds the scene that a script asked for, sends Awake and Start to each object
/// the first time it is active, and Update each frame while time advances.
/// </summary>
public static class Host
{
    static Scene built;
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();

    /// <summary>
    /// Loads the scene; beforeAwake may set its objects up otherwise than the scene file does.
    /// </summary>
    public static void Open(string scene, Action beforeAwake = null)
    {
        SceneManager.LoadScene(scene);
        LoadRequestedScene(beforeAwake);
    }

    static void LoadRequestedScene(Action beforeAwake = null)
    {
        Scene scene = SceneManager.GetActiveScene();
        if (scene == built) return;
        built = scene;
        Unload();
        Scenes.Build(scene.name);
        beforeAwake?.Invoke();
        StartNewObjects();
    }

    static void StartNewObjects()
    {
        GameObject[] fresh = Active().Where(started.Add).ToArray();
        Send(fresh, "Awake");
        Send(fresh, "Start");
    }

    /// <summary>
    /// Disables and destroys every object, as a scene load does.
    /// </summary>
    public static void Unload()
    {
        GameObject[] all = Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).ToArray();
        Send(all, "OnDisable");
        foreach (GameObject o in all)
            if (o) Object.Destroy(o);
        started.Clear();
    }

    static GameObject[] Active() => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();

    /// <summary>
    /// Sends the message to the objects still active, in the order they were built.
    /// </summary>
    static void Send(IEnumerable<GameObject> objects, string message)
    {
        foreach (GameObject o in objects)
            if (o && o.activeInHierarchy) o.SendMessage(message);
    }

    public static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            StartNewObjects();
            Send(Active(), "Update");
            LoadRequestedScene();
        }
    }
}
