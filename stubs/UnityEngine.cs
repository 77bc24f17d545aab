// Stands in for the Unity engine, which can't be had here, and draws nothing: only the members that
// the game's scripts and example/ call. Engine holds the scene and runs its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    public static readonly Dictionary<int, Action> scenes = new();

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        foreach (var g in objects.ToArray())
            foreach (var b in g.components.OfType<MonoBehaviour>())
                if (g.activeSelf && objects.Contains(g)) { b.Run(); }
    }
}

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var g = new GameObject { layer = original.layer };
        g.transform.position = position;
        g.transform.rotation = rotation;
        foreach (var c in original.components) { g.Add((Component)c.MemberwiseClone()); }
        return g;
    }

    /// <summary>
    /// Removes the object from the scene at once, so Frame skips its remaining scripts within the
    /// same frame; Unity's Destroy waits until the end of the current frame.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);

    public static T[] FindObjectsOfType<T>() =>
        Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public readonly Transform transform;
    public int layer;
    public bool activeSelf { get; private set; } = true;

    public GameObject()
    {
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// The transform is kept apart from components, so GetComponent&lt;Transform&gt;() gives null
    /// here, whereas Unity returns the transform.
    /// </summary>
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => Add(new T());

    internal T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    private bool started;

    internal void Run()
    {
        if (!started) { started = true; Call("Start"); }
        Call("Update");
    }

    private void Call(string name) =>
        GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Transform : Component
{
    private readonly List<Transform> children = new();
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 up => rotation * Vector3.up;
    public Transform GetChild(int index) => children[index];

    // Children turn along with their parent, but don't move along.
    public void SetParent(Transform parent) => parent.children.Add(this);

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var q = new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * MathF.PI / 180));
        position = point + q * (position - point);
        rotation = q * rotation;
        children.ForEach(c => c.RotateAround(point, axis, angle));
    }
}

public class RectTransform : Component { public Vector2 sizeDelta, anchoredPosition; }

/// <summary>
/// Every collider here is a sphere of this radius around the object's position, as Physics.Raycast
/// tests it; Unity's Collider base class has no radius.
/// </summary>
public class Collider : Component { public float radius = 0.5f; }

public struct RaycastHit { public Collider collider; public Vector3 point; }

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        N.Vector3 o = origin, d = N.Vector3.Normalize(direction);
        foreach (var g in Engine.objects)
        {
            var c = g.GetComponent<Collider>();
            if (c == null || (layerMask & 1 << g.layer) == 0) { continue; }
            N.Vector3 m = o - (N.Vector3)g.transform.position;
            float b = N.Vector3.Dot(m, d), t = -b - MathF.Sqrt(b * b - m.LengthSquared() + c.radius * c.radius);
            if (t >= 0 && t <= maxDistance) { maxDistance = t; hitInfo = new RaycastHit { collider = c, point = o + d * t }; }
        }
        return hitInfo.collider != null;
    }
}

public class LineRenderer : Component
{
    private readonly Vector3[] positions = new Vector3[2];
    public Material material = new();
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
    public Vector3 GetPosition(int index) => positions[index];
}

public class Material { public Vector2 mainTextureScale; }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 up => new(0, 1, 0);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
    public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
    public static Vector3 operator /(Vector3 a, float d) => N.Vector3.Divide(a, d);
    public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
    private readonly N.Quaternion q;
    internal Quaternion(N.Quaternion q) => this.q = q;
    public static Quaternion identity => new(N.Quaternion.Identity);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
    public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);

    // Degrees about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) =>
        new(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Mathf { public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max); public static float Max(float a, float b) => Math.Max(a, b); }

public static class Time { public static float deltaTime { get; internal set; } }

public static class Screen { public static int width, height; }

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Only raises quitting; unlike a Unity player build, it does not close the application.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
