// Stand-in for the Unity player loop: the host's API. It wakes and enables components, runs frames (Start,
// Update, coroutines, timed animation events, deferred Destroy), copies objects for Instantiate and delivers
// pointer events, focus, pause and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<float, Action>> timed = new List<KeyValuePair<float, Action>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static int frame;

        /// <summary>Exceptions thrown by the game's code, printed as Unity's console would and kept here.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Forgets every object, coroutine and event, and sets engine time back to zero.</summary>
        public static void Reset()
        {
            foreach (var go in roots.ToList())
                foreach (var o in Subtree(go))
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                }
            roots.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            timed.Clear();
            Errors.Clear();
            Resources.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Clear();
        }

        /// <summary>Runs one frame of dt seconds of engine time.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            List<MonoBehaviour> live;
            do
            {
                live = Behaviours().Where(b => !b.started && b.enabled).ToList();
                foreach (var b in live)
                {
                    if (b.destroyed || b.started || !b.isActiveAndEnabled)
                        continue;
                    b.started = true;
                    Call(b, "Start");
                }
            } while (live.Count > 0);
            foreach (var b in Behaviours().ToList())
            {
                if (!b.destroyed && b.started && b.isActiveAndEnabled)
                    Call(b, "Update");
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.lastFrame < frame && Time.time >= c.resumeAt)
                    Resume(c);
            }
            foreach (var t in timed.Where(t => t.Key <= Time.time).ToList())
            {
                timed.Remove(t);
                Guard(t.Value);
            }
            FlushDestroy();
            Input.EndFrame();
        }

        public static void Focus(bool focus)
        {
            SendToAll("OnApplicationFocus", focus);
        }

        public static void Pause(bool pause)
        {
            SendToAll("OnApplicationPause", pause);
        }

        public static void Quit()
        {
            SendToAll("OnApplicationQuit", null);
        }

        /// <summary>The root object by its name, active roots first.</summary>
        public static GameObject Find(string name)
        {
            return roots.Where(r => r.name == name).OrderBy(r => r.activeSelf ? 0 : 1).FirstOrDefault();
        }

        #region pointer

        /// <summary>The press frame's input: mouse down on target, which the raycaster reports as under the pointer.</summary>
        public static void PointerDown(GameObject target)
        {
            EventSystem.current.target = target;
            Input.Press();
            Execute<IPointerDownHandler>(target, (h, e) => h.OnPointerDown(e));
        }

        /// <summary>The release frame's input: mouse up, and a click when click is true.</summary>
        public static void PointerUp(GameObject target, bool click)
        {
            EventSystem.current.target = target;
            Input.Release();
            Execute<IPointerUpHandler>(target, (h, e) => h.OnPointerUp(e));
            if (click)
                Execute<IPointerClickHandler>(target, (h, e) => h.OnPointerClick(e));
        }

        public static void Drag(GameObject target, Vector2 delta)
        {
            Input.mousePosition += (Vector3)delta;
            Execute<IDragHandler>(target, (h, e) => h.OnDrag(e), delta);
        }

        public static void Enter(GameObject target)
        {
            Execute<IPointerEnterHandler>(target, (h, e) => h.OnPointerEnter(e));
        }

        public static void Exit(GameObject target)
        {
            Execute<IPointerExitHandler>(target, (h, e) => h.OnPointerExit(e));
        }

        /// <summary>Sends the event to the handlers of the nearest object, from target up, that has any.</summary>
        private static void Execute<T>(GameObject target, Action<T, PointerEventData> action, Vector2 delta = default(Vector2))
        {
            var data = new PointerEventData(EventSystem.current)
            {
                pointerId = -1,
                position = Input.mousePosition,
                pressPosition = Input.mousePosition,
                delta = delta
            };
            for (var t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
                if (handlers.Count == 0)
                    continue;
                if (!t.gameObject.activeInHierarchy)
                    return;
                foreach (var h in handlers)
                    Guard(() => action(h, data));
                return;
            }
        }

        #endregion

        #region life cycle

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var d in Subtree(child.gameObject))
                    yield return d;
        }

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            foreach (var root in roots.ToList())
                foreach (var go in Subtree(root))
                    if (includeInactive || go.activeInHierarchy)
                        yield return go;
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return AllObjects(false).SelectMany(go => go.components.OfType<MonoBehaviour>().ToList());
        }

        internal static void Activate(GameObject go)
        {
            foreach (var o in Subtree(go).Where(o => o.activeInHierarchy).ToList())
                foreach (var mb in o.components.OfType<MonoBehaviour>().ToList())
                    if (o.activeInHierarchy)
                        Wake(mb);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                Call(mb, "OnEnable");
        }

        /// <summary>OnDisable for go's components, then for those of its children that were active.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                coroutines.RemoveAll(c => c.owner == mb);
                if (mb.awoken && mb.enabled)
                    Call(mb, "OnDisable");
            }
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed && !pendingDestroy.Contains(obj))
                pendingDestroy.Add(obj);
        }

        private static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj.destroyed)
                    continue;
                if (obj is GameObject go)
                {
                    if (go.activeInHierarchy)
                        Deactivate(go);
                    foreach (var o in Subtree(go).ToList())
                    {
                        foreach (var mb in o.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
                            Call(mb, "OnDestroy");
                        o.components.ForEach(c => c.destroyed = true);
                        o.destroyed = true;
                    }
                    if (go.transform.parent != null)
                        go.transform.parent.children.Remove(go.transform);
                    else
                        roots.Remove(go);
                }
                else if (obj is Component c)
                {
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        coroutines.RemoveAll(r => r.owner == mb);
                        if (mb.isActiveAndEnabled)
                            Call(mb, "OnDisable");
                        Call(mb, "OnDestroy");
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else
                {
                    obj.destroyed = true;
                }
            }
        }

        private static void SendToAll(string method, object arg)
        {
            foreach (var b in Behaviours().ToList())
                if (!b.destroyed && b.isActiveAndEnabled)
                    Call(b, method, arg);
        }

        internal static void SendMessage(GameObject go, string method, object arg)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                Call(mb, method, arg);
        }

        private static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls a message method such as Awake or OnApplicationFocus(bool), if the component has one.</summary>
        internal static void Call(MonoBehaviour mb, string method, object arg = null)
        {
            var m = FindMethod(mb.GetType(), method, 0);
            object[] args = null;
            if (arg != null && FindMethod(mb.GetType(), method, 1) is MethodInfo withArg)
            {
                m = withArg;
                args = new[] { arg };
            }
            if (m == null)
                return;
            Guard(() =>
            {
                try
                {
                    m.Invoke(mb, args);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            });
        }

        /// <summary>Runs game code; an exception is printed and kept, and the frame goes on, as in Unity.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Console.WriteLine("[Exception] " + e);
            }
        }

        /// <summary>Runs action when engine time reaches time.</summary>
        internal static void Schedule(float time, Action action)
        {
            timed.Add(new KeyValuePair<float, Action>(time, action));
        }

        #endregion

        #region coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.Where(c => c.owner == owner).ToList().ForEach(c => c.stopped = true);
        }

        private static void Resume(Coroutine c)
        {
            if (c.stopped || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
            {
                coroutines.Remove(c);
                return;
            }
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more || c.stopped)
            {
                coroutines.Remove(c);
                return;
            }
            c.lastFrame = frame;
            // Any other yielded value resumes on the next frame, including another Coroutine,
            // whereas Unity waits for a yielded Coroutine to finish first.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        #endregion

        #region instantiate

        /// <summary>Gives every UnityEvent field a value, as Unity's serializer does.</summary>
        internal static void FillEvents(Component c)
        {
            foreach (var f in Fields(c.GetType()).Where(f => typeof(UnityEventBase).IsAssignableFrom(f.FieldType)))
            {
                if (f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
            }
        }

        /// <summary>The fields that Unity would serialize: public or [SerializeField], and not delegates or dictionaries.</summary>
        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>))
                        continue;
                    yield return f;
                }
        }

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            var source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);
            if (position.HasValue)
                copy.transform.position = position.Value;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                foreach (var f in Fields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            if (copy.activeInHierarchy)
                Activate(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var st = source.transform;
            var t = (Transform)Activator.CreateInstance(st.GetType());
            t.localPosition = st.localPosition;
            t.localScale = st.localScale;
            t.localEulerAngles = st.localEulerAngles;
            if (st is RectTransform sr)
                ((RectTransform)t).sizeDelta = sr.sizeDelta;
            var go = new GameObject(t, source.name) { activeSelfFlag = source.activeSelf };
            roots.Add(go);
            map[source] = go;
            map[st] = t;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                if (c is Behaviour b)
                    ((Behaviour)nc).enabled = b.enabled;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in st.children)
                CloneTree(child.gameObject, map).transform.SetParent(t);
            return go;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var m) ? m : o;
                case UnityEventBase e:
                    return e.CopyFor(map);
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                        array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList l:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l)
                        list.Add(Remap(item, map));
                    return list;
                default:
                    return value;
            }
        }

        #endregion
    }
}
