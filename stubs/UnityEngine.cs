// Stand-in for the Unity engine: only what GraplingGun and its example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class SerializeField : Attribute { }
public enum KeyCode { Escape, Mouse0 }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public Vector2 normalized => ((Vector3)this).normalized;
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    /// <summary>
    /// A zero vector gives NaN components here, while Unity returns a zero vector.
    /// </summary>
    public Vector3 normalized => this * (1 / Distance(this, default));
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public static float Distance(Vector3 a, Vector3 b) { a -= b; return MathF.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z); }
}

public struct LayerMask { public int value; }
/// <summary>
/// up is a plain field here, not derived from rotation as in Unity.
/// </summary>
public class Transform { public Vector3 position, up; }

public class GameObject
{
    public int layer;
    public Transform transform = new();
    public List<Component> components = new();
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
}

public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour { }
/// <summary>
/// Adds the camera position to the point, where Unity projects screen pixels through the camera.
/// </summary>
public class Camera : Component { public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + p; }
/// <summary>
/// Playing never ends by itself here, unlike Unity, where isPlaying clears when the clip finishes.
/// </summary>
public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; public void Stop() => isPlaying = false; }
public class LineRenderer : Behaviour { public Vector3[] positions = new Vector3[2]; public void SetPosition(int i, Vector3 p) => positions[i] = p; }

public class SpringJoint2D : Behaviour { public bool enableCollision, autoConfigureDistance, autoConfigureConnectedAnchor; public Vector2 connectedAnchor; public float distance, dampingRatio; }
public class CircleCollider2D : Component { public float radius = 0.5f; public CircleCollider2D() => Physics2D.colliders.Add(this); }

public struct RaycastHit2D
{
    public Vector2 point;
    public CircleCollider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D
{
    public static List<CircleCollider2D> colliders = new();

    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, LayerMask mask)
    {
        var hit = new RaycastHit2D();
        foreach (var c in colliders)
        {
            // t: along the ray to the point nearest the centre, then back to where it enters the circle
            float x = c.transform.position.x - origin.x, y = c.transform.position.y - origin.y, t = x * direction.x + y * direction.y;
            float h = c.radius * c.radius - x * x - y * y + t * t;
            if ((mask.value >> c.gameObject.layer & 1) == 1 && h >= 0 && (t -= MathF.Sqrt(h)) >= 0 && t <= distance)
            {
                distance = t;
                hit = new RaycastHit2D { point = new(origin.x + direction.x * t, origin.y + direction.y * t), collider = c };
            }
        }
        return hit;
    }
}

public static class Input
{
    public static Vector3 mousePosition;
    static HashSet<KeyCode> held = new(), before = new();
    public static void SetFrame(Vector3 mouse, IEnumerable<KeyCode> keys) { mousePosition = mouse; before = held; held = new(keys); }
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    public static bool GetKeyUp(KeyCode key) => before.Contains(key) && !held.Contains(key);
}

public static class Time { public static float fixedDeltaTime = 0.02f; }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
/// <summary>
/// Quit only sets quitAsked here, where Unity closes the player.
/// </summary>
public static class Application { public static bool quitAsked; public static void Quit() => quitAsked = true; }
