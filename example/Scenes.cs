// The two scenes, built in code as the Inspector would wire them, with placeholders for the art.
using UnityEngine;

public static partial class Scenes
{
    static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        if (parent)
            o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        Host.Built.Add(o);
        return o;
    }

    static GameObject Size(this GameObject o, float x, float y, float z)
    {
        o.transform.localScale = new Vector3(x, y, z);
        return o;
    }

    static T Box<T>(this GameObject o, bool trigger = false) where T : Collider
    {
        T c = o.AddComponent<T>();
        c.isTrigger = trigger;
        return c;
    }

    static GameObject Tagged(this GameObject o, string tag, int layer = 0)
    {
        o.tag = tag;
        o.layer = layer;
        return o;
    }

    /// <summary>An empty clip for each name and length pair; the first is the default clip.</summary>
    static Animation Clips(this GameObject o, params object[] nameLength)
    {
        Animation a = o.AddComponent<Animation>();
        for (int i = 0; i < nameLength.Length; i += 2)
        {
            AnimationClip clip = new AnimationClip { name = (string)nameLength[i], length = (float)nameLength[i + 1] };
            a.AddClip(clip, clip.name);
            a.clip = a.clip ?? clip;
        }
        return a;
    }

    static AudioClip Sound(string name, float length) { return new AudioClip { name = name, length = length }; }

    static TextMesh Text(this GameObject o) { return o.AddComponent<TextMesh>(); }

    static GameObject Shown(this GameObject o)
    {
        o.AddComponent<Renderer>();
        return o;
    }

    static GameObject Prefab(this GameObject o)
    {
        Engine.MakePrefab(o);
        return o;
    }

    static Camera Cam(GameObject o)
    {
        Camera c = o.AddComponent<Camera>();
        Host.Cameras.Add(c);
        return c;
    }

    /// <summary>The floor: one long box whose top is at y 0.</summary>
    static void Floor(float z, int layer = 0)
    {
        Make("Floor", 500, -0.5f, z).Size(1100, 1, 6).Tagged("Untagged", layer).Box<BoxCollider>();
    }
}
