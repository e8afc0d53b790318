using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from the example's first scene, newly loaded, and plays the engine's part.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scene.Build();
    }

    protected static void Play(float seconds)
    {
        Engine.PlayFrames((int)(seconds / Scene.FRAME) + 1, Scene.FRAME);
    }

    /// <summary>
    /// Plays the first frames: the game starts, opens the map and starts hiding the loader.
    /// </summary>
    protected static MapViewController OpenMap()
    {
        Engine.PlayFrames(3, Scene.FRAME);
        return Manager.instance.GetComponent<MapManager>().map;
    }

    /// <summary>
    /// A component on a new object whose fields are set before it wakes, as a loaded scene's are.
    /// </summary>
    protected static T Make<T>(Action<T> setup) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        setup(component);
        go.SetActive(true);
        return component;
    }

    protected static T Child<T>(Component parent) where T : Component
    {
        return Scene.Child(parent.gameObject, typeof(T).Name, typeof(T)).GetComponent<T>();
    }

    protected static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// A press, then a drag of the pointer by dy pixels in steps, a frame each, as NGUI sends them.
    /// </summary>
    protected static void Drag(GameObject target, float dy, int steps)
    {
        Input.mousePosition = new Vector3(360f, 640f, 0f);
        target.SendMessage("OnPress", true);
        for (int i = 0; i < steps; i++)
        {
            Input.mousePosition += new Vector3(0f, dy / steps, 0f);
            target.SendMessage("OnDrag", new Vector2(0f, dy / steps));
            Engine.PlayFrames(1, Scene.FRAME);
        }
    }

    protected static void Click(GameObject target)
    {
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
    }
}

/// <summary>
/// Records the messages that the game sends to an object.
/// </summary>
public class MessageRecorder : MonoBehaviour
{
    public readonly List<object> messages = new List<object>();

    private void OnCardSelected(MemoryCardViewController card)
    {
        messages.Add(card);
    }

    private void OnExitDeclineButtonPressed()
    {
        messages.Add("OnExitDeclineButtonPressed");
    }
}
