using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, builds its objects in code as scene loading would, and
/// can read the log the program writes.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Engine.Reset();
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    public void Dispose() => Console.SetOut(console);

    protected static GameObject Inactive(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    /// <summary>
    /// A scene object with T: built inactive, set up, then activated.
    /// </summary>
    protected static T Make<T>(Action<T> setup = null, Transform parent = null) where T : Component
    {
        T component = Inactive(typeof(T).Name, parent).AddComponent<T>();
        setup?.Invoke(component);
        component.gameObject.SetActive(true);
        return component;
    }
}
