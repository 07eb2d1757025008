// Stand-in for the Unity engine's sound, animation, rendering and GUI parts. Nothing is drawn or
// heard: each holds its values for the host to read, and what a player would notice (a text
// changed, a sound or clip started, a renderer shown or hidden) goes to Engine.Output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop is called; in Unity it turns false by itself when a
            // clip that does not loop ends.
            isPlaying = true;
            Engine.Report("sound " + (clip ? clip.name : "none") + (loop ? " (loop)" : "") + " on " + name, gameObject);
        }

        public void Stop()
        {
            if (isPlaying)
                Engine.Report("sound stopped on " + name, gameObject);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Engine.Report("sound " + (oneShot ? oneShot.name : "none") + " on " + name, gameObject);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public float length;
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string current;

        /// <summary>The default clip.</summary>
        public AnimationClip clip;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

        public void AddClip(AnimationClip added, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = added.length };
        }

        public bool IsPlaying(string name) { return current == name; }
        public bool Play(string animation) { return CrossFade(animation, 0); }

        public bool CrossFade(string animation, float fadeLength)
        {
            if (!states.ContainsKey(animation))
                return false;
            // fadeLength is ignored and the switch is immediate, where Unity blends over it;
            // current also keeps the name after the clip's length has passed, so IsPlaying stays
            // true.
            if (current != animation)
                Engine.Report("animation " + animation + " on " + name, gameObject);
            current = animation;
            return true;
        }

        internal override void CopyTo(Component target, Func<object, object> map)
        {
            Animation a = (Animation)target;
            a.clip = clip;
            a.current = current;
            foreach (var s in states)
                a.states[s.Key] = new AnimationState { name = s.Value.name, length = s.Value.length, speed = s.Value.speed };
        }
    }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        bool shown = true;
        public Material material = new Material();

        public bool enabled
        {
            get { return shown; }
            set
            {
                if (shown != value)
                    Engine.Report((value ? "shown " : "hidden ") + name, gameObject);
                shown = value;
            }
        }

        internal override void CopyTo(Component target, Func<object, object> map)
        {
            Renderer r = (Renderer)target;
            r.shown = shown;
            r.material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset };
        }
    }

    public class Font : Object { }

    /// <summary>Holds a shown text; a change is reported with newlines written as \n.</summary>
    public class TextMesh : Component
    {
        string shownText = "";
        public Color color = Color.white;

        public string text
        {
            get { return shownText; }
            set
            {
                if (shownText != value)
                    Engine.Report("text " + name + ": " + (value ?? "").Replace("\n", "\\n"), gameObject);
                shownText = value;
            }
        }
    }

    public class GUIText : TextMesh
    {
        public Font font;
        public Vector2 pixelOffset;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white;
    }
}
