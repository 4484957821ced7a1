// A stand-in for the Unity engine: the members the scripts call, and a frame loop (Player)
// in place of Unity's player. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute {}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max){}
}

public record struct Vector2(float x, float y)
{
    public static float Angle(Vector2 from, Vector2 to){
        return MathF.Abs(MathF.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y)) * 180 / MathF.PI;
    }
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public record struct Color(float r, float g, float b)
{
    public static Color red => new(1, 0, 0);
    public static Color white => new(1, 1, 1);
}

public static class Mathf
{
    public static int RoundToInt(float f) => (int)MathF.Round(f);
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1;
}

public enum KeyCode { Z, X, N, M, R }

public static class Input
{
    internal static KeyCode[] keys;
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
}

public static class Application
{
    /// <summary>
    /// Has no effect here; frame length comes from whoever calls Player.Frame.
    /// </summary>
    public static int targetFrameRate;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public record WaitForSeconds(float seconds);

public class Transform
{
    public Vector3 position;
    public Vector3 eulerAngles;
    public Transform transform => this;
    /// <summary>
    /// Uses only the z Euler angle; Unity's transform.up applies the whole rotation, x and y
    /// included.
    /// </summary>
    public Vector3 up => new(-MathF.Sin(eulerAngles.z * MathF.PI / 180), MathF.Cos(eulerAngles.z * MathF.PI / 180), 0);
}

public class GameObject
{
    public Transform transform = new();
    public bool activeSelf { get; private set; } = true;
    private List<MonoBehaviour> components = new();

    /// <summary>
    /// Sends no Awake or OnEnable; Unity calls both during AddComponent on an active GameObject,
    /// and this stub never sends Awake at all.
    /// </summary>
    public T AddComponent<T>() where T : MonoBehaviour, new(){
        var component = new T { gameObject = this };
        components.Add(component);
        Player.components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value){
        if(activeSelf == value)return;
        activeSelf = value;
        foreach(var component in components)
            if(component.enabled)component.Send(value ? "OnEnable" : "OnDisable");
    }
}

public class MonoBehaviour
{
    public GameObject gameObject;
    internal bool started;
    private bool on = true;
    private List<(IEnumerator routine, float wait)> routines = new();

    public Transform transform => gameObject.transform;
    internal bool live => on && gameObject.activeSelf;
    public bool enabled {
        get { return on; }
        set {
            if(on == value)return;
            on = value;
            if(gameObject.activeSelf)Send(value ? "OnEnable" : "OnDisable");
        }
    }
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public void StartCoroutine(IEnumerator routine){
        if(routine.MoveNext())routines.Add((routine, Wait(routine)));
    }
    public void StopAllCoroutines(){
        routines.Clear();
    }
    /// <summary>
    /// Runs for every component, live or not; Unity stops a GameObject's coroutines when it is
    /// deactivated.
    /// </summary>
    internal void RunCoroutines(){
        for(int i = 0; i < routines.Count; ++i){
            var (routine, wait) = routines[i];
            wait -= Time.deltaTime;
            if(wait > 0)routines[i] = (routine, wait);
            else if(routine.MoveNext())routines[i] = (routine, Wait(routine));
            else routines.RemoveAt(i--);
        }
    }
    private static float Wait(IEnumerator routine) => (routine.Current as WaitForSeconds)?.seconds ?? 0;

    // Unity finds the message methods by name; an exception in one is logged and the frame goes on.
    internal void Send(string message){
        try {
            // Finds only non-public methods, so a public Update is never called; Unity calls
            // message methods whatever their access.
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
        }
        catch(TargetInvocationException e){
            Console.WriteLine(e.InnerException.Message);
        }
    }
}

public class SpriteRenderer : MonoBehaviour
{
    public Color color;
}

public class LineRenderer : MonoBehaviour {}

public static class Player
{
    public static Action[] scenes;
    internal static int scene, next = -1;
    internal static List<MonoBehaviour> components = new();

    public static void Load(int index){
        foreach(var component in components)
            if(component.live)component.Send("OnDisable");
        components.Clear();
        scene = index;
        next = -1;
        scenes[index]();
        foreach(var component in components.ToArray())
            if(component.live)component.Send("OnEnable");
    }

    public static void Frame(float seconds, params KeyCode[] keys){
        if(next >= 0)Load(next);
        Time.deltaTime = seconds * Time.timeScale;
        Input.keys = keys;
        foreach(var component in components.ToArray())
            if(component.live && !component.started){
                component.started = true;
                component.Send("Start");
            }
        foreach(var component in components.ToArray())
            if(component.live)component.Send("Update");
        foreach(var component in components.ToArray())
            component.RunCoroutines();
    }
}
