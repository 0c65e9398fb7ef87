// The start: does the engine's part, builds the scene, fills the gun's fields and runs a frame per input line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

var player = new GameObject();
var rope = player.AddComponent<LineRenderer>();
var gun = player.AddComponent<GraplingGun>();
var cam = new GameObject().AddComponent<Camera>();
cam.transform.position = new Vector3(0, 0, -10);
// Only the first two rings sit on layer 8, which the mask set below selects; the ring at (0, -3)
// is on layer 0.
Ring(6, 0, 8);
Ring(0, 11, 8);
Ring(0, -3, 0);
var root = new Transform();
var sounds = new List<AudioSource> { player.AddComponent<AudioSource>(), player.AddComponent<AudioSource>() };
Set("cam", cam);
Set("root", root);
Set("rootTip", root);
Set("grappleMask", new LayerMask { value = 1 << 8 });
Set("audioSources", sounds);
Call("Awake");
string line;
// Stops at the end of input or once Application.Quit has been called.
while (!Application.quitAsked && (line = Console.ReadLine()) != null)
{
    // Each line holds mouse x, mouse y and then any held key names, e.g. "6 0 Mouse0"; an unknown
    // key name makes Enum.Parse throw.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    Input.SetFrame(new Vector3(float.Parse(words[0]), float.Parse(words[1]), 0), words.Skip(2).Select(Enum.Parse<KeyCode>));
    // The three messages run once per input line, always in this order.
    Call("Update");
    Call("FixedUpdate");
    Call("LateUpdate");
    var shown = rope.enabled ? $"rope {Point(rope.positions[0])} to {Point(rope.positions[1])}, length {rope.GetComponent<SpringJoint2D>().distance:F2}" : "rope off";
    // FindIndex gives -1 when neither audio source is playing.
    Console.WriteLine($"gun {Point(root.position)}, {shown}, sound {sounds.FindIndex(s => s.isPlaying)}");
}

void Ring(float x, float y, int layer)
{
    var ring = new GameObject { layer = layer };
    ring.transform.position = new Vector3(x, y, 0);
    ring.AddComponent<CircleCollider2D>();
}
// Members are found by reflection as non-public instance members; a wrong name makes GetField or
// GetMethod return null, so SetValue or Invoke then throws.
void Set(string field, object value) => typeof(GraplingGun).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gun, value);
void Call(string method) => typeof(GraplingGun).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gun, null);
string Point(Vector3 p) => $"({p.x:F2}, {p.y:F2})";
