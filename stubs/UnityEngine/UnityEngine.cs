// Stands in for the Unity engine: only the members that the game's scripts call, with a frame loop
// (EngineLoop.RunFrame) in place of the engine's own. It draws nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            EngineLoop.destroyAt.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static List<Object> kept = new List<Object>();

        public static void DontDestroyOnLoad(Object target)
        {
            kept.Add(target);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.live.SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            // Every object carries a RectTransform as its transform.
            transform = AddComponent<RectTransform>();
            live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = transform as T;

            if (component == null)
            {
                component = new T();
                component.gameObject = this;
                components.Add(component);
            }

            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal void DestroyWithChildren()
        {
            live.Remove(this);

            foreach (Transform child in transform.children)
                child.gameObject.DestroyWithChildren();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);

            parent = newParent;

            if (parent != null)
                parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot;
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Returns nothing here, whereas Unity returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            EngineLoop.Start(routine);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay
    }

    public class Canvas : Component
    {
        public RenderMode renderMode;
        public int sortingOrder;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = System.Math.Clamp(t, 0f, 1f);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static readonly Color white = new Color(1, 1, 1, 1);
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Keeps the decoded image's size only, as the stand-in draws nothing.
        public bool LoadImage(byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            // Always returns true, and bad data throws from the decoder, whereas Unity returns
            // false.
            return true;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is dropped here, while Unity keeps it on the sprite.
            return new Sprite { rect = rect, texture = texture };
        }
    }

    public class Font : Object
    {
    }

    public static class Resources
    {
        public static T GetBuiltinResource<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    public enum TextAnchor
    {
        MiddleLeft
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Requests finish when sent, so a routine waiting on one resumes the next frame.
    public class AsyncOperation
    {
    }

    /// <summary>
    /// The engine's frame loop: each call is one frame of the given length.
    /// </summary>
    public static class EngineLoop
    {
        private class Routine
        {
            public IEnumerator body;
            public float resumeAt;
        }

        private static List<Routine> routines = new List<Routine>();
        internal static List<KeyValuePair<Object, float>> destroyAt = new List<KeyValuePair<Object, float>>();

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            foreach (Routine routine in routines.ToArray())
            {
                if (Time.time >= routine.resumeAt && !Step(routine))
                    routines.Remove(routine);
            }

            foreach (KeyValuePair<Object, float> due in destroyAt.Where(d => d.Value <= Time.time).ToArray())
            {
                destroyAt.Remove(due);
                // Only GameObjects are removed here, so a destroyed component stays; Unity removes
                // it.
                GameObject gameObject = due.Key as GameObject;

                if (gameObject != null)
                    gameObject.DestroyWithChildren();
            }
        }

        // A scene load: destroys the root objects that DontDestroyOnLoad did not keep.
        public static void LoadScene()
        {
            foreach (GameObject root in GameObject.live.Where(g => g.transform.parent == null && !Object.kept.Contains(g)).ToArray())
                root.DestroyWithChildren();
        }

        // Runs the routine up to its first yield, as the engine does.
        internal static void Start(IEnumerator body)
        {
            Routine routine = new Routine { body = body };

            if (Step(routine))
                routines.Add(routine);
        }

        private static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext())
                return false;

            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }
    }
}
