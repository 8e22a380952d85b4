// Stand-in for Unity's built-in components and device input: SpriteRenderer, BoxCollider2D, Camera (blank
// rendering), AudioSource (each play printed), Animator (a clip of about a second that sends its animation events),
// Input (set by the host), and AndroidJavaClass/AndroidJavaObject (each call printed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class BoxCollider2D : Component
    {
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        private Rect? rect;

        /// <summary>The enabled camera on the active object named "Main Camera".</summary>
        public static Camera main
        {
            get
            {
                // Finds the camera by the object name "Main Camera" in this stub, unlike Unity,
                // which looks for an enabled camera tagged MainCamera.
                var go = GameObject.Find("Main Camera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Rect pixelRect
        {
            get { return rect ?? new Rect(0, 0, Screen.width, Screen.height); }
            set { rect = value; }
        }

        public void Render()
        {
        }

        /// <summary>A plain linear map: the screen's centre is the origin, 100 pixels a unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Ignores z, the camera's transform and its projection in this stub, unlike Unity,
            // which maps through the camera's view.
            return new Vector3((position.x - Screen.width / 2f) / 100f, (position.y - Screen.height / 2f) / 100f, 0);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool playing, paused;
        private float startTime;

        public bool isPlaying
        {
            get { return playing && !paused && (loop || clip == null || Time.time - startTime < clip.length); }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startTime = Time.time;
            Debug.Log("[Audio] " + name + " plays " + (clip == null ? "nothing" : clip.name));
        }

        public void Pause()
        {
            paused = true;
            Debug.Log("[Audio] " + name + " paused");
        }

        public void UnPause()
        {
            paused = false;
            Debug.Log("[Audio] " + name + " resumed");
        }
    }

    public class Animator : Behaviour
    {
        public const float ClipLength = 1f;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>When "Anim" turns true the clip plays; at its end the object gets OnAnimEnding then OnAnimEnd.</summary>
        public void SetBool(string name, bool value)
        {
            bools.TryGetValue(name, out bool old);
            bools[name] = value;
            if (name != "Anim" || !value || old)
                return;
            Debug.Log("[Animator] " + gameObject.name + " plays");
            Engine.Schedule(Time.time + ClipLength, () =>
            {
                if (this && gameObject.activeInHierarchy)
                {
                    Engine.SendMessage(gameObject, "OnAnimEnding", null);
                    Engine.SendMessage(gameObject, "OnAnimEnd", null);
                }
            });
        }
    }

    public static class Input
    {
        private static bool down;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; set; }
        public static bool anyKey { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        internal static void Press()
        {
            down = true;
            anyKey = true;
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }

        internal static void Release()
        {
            anyKey = false;
        }

        internal static void EndFrame()
        {
            down = false;
        }

        internal static void Clear()
        {
            down = false;
            anyKey = false;
            multiTouchEnabled = true;
        }
    }

    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            // Always returns default(T) in this stub, unlike Unity, which returns the Java
            // method's result.
            return default(T);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    // Stand-in for Unity Analytics: each custom event is printed.
    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("[Analytics] " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
            // Always returns Ok in this stub, unlike Unity, which can report failures such as a
            // disabled service.
            return AnalyticsResult.Ok;
        }
    }
}
