/*
 * Stand-in for the Unity engine's value types, transforms, time, input and the components the game
 * uses. Positions are plain sums (no rotation or scale); audio, animators and opened addresses print
 * one line of what they were asked to do instead of playing or showing anything.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        // Equal when closer than 1e-5, as in Unity.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime => Engine.frameTime * timeScale;
    }

    public static class Random
    {
        /// <summary>
        /// A fixed seed of 0 repeats the same sequence on every run until InitState is called,
        /// unlike Unity, which seeds differently each run.
        /// </summary>
        static System.Random random = new System.Random(0);

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>The whole-number overload leaves out max.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never returned, unlike Unity's float
            // Range, which includes max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Input
    {
        /// <summary>Set by the player before it sends a drag.</summary>
        public static Vector3 mousePosition { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message throws here, unlike Unity, which logs the text "Null".
            Engine.Print(message.ToString());
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// This value is always LinuxPlayer in this stub, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url)
        {
            Engine.Print("[url] opens " + url);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>Nothing is saved here, so every key reads as missing.</summary>
        public static int GetInt(string key)
        {
            return 0;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, unlike Unity, which adds the required component when this class is
        /// added.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public int renderQueue;

        /// <summary>
        /// Only name and renderQueue are copied, unlike Unity, which copies every property of the
        /// source material.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
        }

        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Transform : Component
    {
        Transform parent_;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; set; }

        public Transform parent
        {
            get { return parent_; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.position + localPosition; }
            set { localPosition = parent_ == null ? value : value - parent_.position; }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            parent_ = parent;
            if (parent == null)
                Engine.roots.Add(gameObject);
            else
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        internal void Detach()
        {
            if (parent_ != null)
                parent_.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parent_ = null;
        }

        public void SetAsFirstSibling()
        {
            // A root object keeps its place here, unlike Unity, which reorders it among the
            // scene's root objects.
            if (parent_ == null)
                return;
            parent_.children.Remove(this);
            parent_.children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            if (parent_ == null)
                return;
            parent_.children.Remove(this);
            parent_.children.Add(this);
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + point;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera is ignored and the result is always true, unlike Unity, which returns
            // false when the point cannot reach the rectangle's plane.
            localPoint = (Vector3)screenPoint - rect.position;
            return true;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Renderer : Component
    {
        // One slot, as in Unity: setting material is what sharedMaterial returns too.
        public Material sharedMaterial;

        public Material material
        {
            // This getter returns the shared object itself, unlike Unity, which clones the shared
            // material on first access. Changes made through it therefore reach every renderer
            // that shares it.
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;

        /// <summary>Set by Play and cleared by Stop: nothing here plays, so no clip ends by itself.</summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null)
                Say("plays " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Say("plays once " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        void Say(string what)
        {
            Engine.Print("[audio] " + name + " " + what + (mute ? " (muted)" : ""));
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Engine.Print("[anim] " + this.name + " trigger " + name);
        }

        public void Play(string stateName)
        {
            Engine.Print("[anim] " + name + " plays " + stateName);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The game has one scene, so nothing here is called; the namespace is used.</summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Nothing here is called; the namespace is used.</summary>
    public static class GraphicsSettings
    {
    }
}
