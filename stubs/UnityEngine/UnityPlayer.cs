// Unity stand-in: Unity cannot run here. The player's frame loop: scene loads, Awake/Start/Update,
// coroutines and awaited continuations on one thread; no rendering. The example drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>Stand-in only: plays scenes and runs frames, as the Unity player does.</summary>
public static class UnityPlayer
{
    private static readonly Queue<(SendOrPostCallback, object)> posted = new();
    private static Dictionary<FieldInfo, object> initialStatics;
    internal static Scene activeScene;
    internal static int pendingScene = -1;

    public static string[] BuildScenes { get; set; } = new string[0];

    public static Action<int> BuildScene { get; set; }

    public static bool HasQuit { get; internal set; }

    public static void Play(int buildIndex, Assembly scripts)
    {
        SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
        GameObject.all.ForEach(Object.Destroy);
        GameObject.all.Clear();
        InputAction.all.Clear();
        posted.Clear();
        Screen.Apply(true);
        HasQuit = false;
        pendingScene = -1;
        activeScene = new Scene(buildIndex);
        // As a domain reload does, the scripts' static fields start anew.
        initialStatics ??= scripts.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (field, value) in initialStatics)
        {
            field.SetValue(null, value);
        }
        foreach (var method in scripts.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)).Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
        {
            method.Invoke(null, null);
        }
        Load(buildIndex);
    }

    public static void RunFrames(int count)
    {
        for (var i = 0; i < count && !HasQuit; i++)
        {
            var scene = pendingScene;
            pendingScene = -1;
            if (scene >= 0)
            {
                Load(scene);
            }
            Awaken();
            foreach (var behaviour in Behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Run(() => behaviour.Call("Start"));
            }
            foreach (var behaviour in Behaviours)
            {
                Run(() => behaviour.Call("Update"));
            }
            foreach (var behaviour in Behaviours)
            {
                foreach (var coroutine in behaviour.coroutines.ToList())
                {
                    Run(coroutine.Step, () => behaviour.coroutines.Remove(coroutine));
                }
                behaviour.coroutines.RemoveAll(c => c.Done);
            }
            while (posted.Count > 0)
            {
                var (callback, state) = posted.Dequeue();
                Run(() => callback(state));
            }
            Screen.Apply();
            Input.keysDown.Clear();
            Time.time += Time.deltaTime;
            Time.frameCount++;
        }
    }

    public static void KeyDown(KeyCode key) => Input.keysDown.Add(key);

    public static void Press(string action, Vector2 value, bool isPressed = true) => InputAction.all.Where(a => a.name == action).ToList().ForEach(a => a.Trigger(isPressed, value));

    private static List<MonoBehaviour> Behaviours => GameObject.Live.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.Alive).ToList();

    private static void Load(int buildIndex)
    {
        GameObject.all.Where(g => !g.Persistent).ToList().ForEach(Object.Destroy);
        GameObject.all.RemoveAll(g => !g.Alive);
        activeScene = new Scene(buildIndex);
        BuildScene(buildIndex);
        Awaken();
    }

    private static void Awaken()
    {
        foreach (var behaviour in Behaviours.Where(b => !b.awoken))
        {
            behaviour.awoken = true;
            Run(() => behaviour.Call("Awake"));
        }
    }

    /// <summary>As in Unity, an exception is logged and the frame goes on.</summary>
    private static void Run(Action action, Action onError = null)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            Console.Error.WriteLine(exception);
            onError?.Invoke();
        }
    }

    private sealed class MainThreadContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));
    }
}
