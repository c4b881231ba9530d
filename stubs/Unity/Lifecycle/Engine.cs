// Stand-in for the Unity engine, written for this project: the player loop (messages, coroutines, invokes, time),
// Object.Instantiate's copy, and the host API that console programs and tests use to drive frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Object> objects = new List<Object>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<string> drawn = new List<string>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static bool silent;

        public static bool HasQuit { get; internal set; }
        public static IReadOnlyList<string> DrawnText { get { return drawn; } }

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames && !HasQuit; i++) Step(deltaTime);
        }

        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            for (bool again = true; again;)
            {
                again = false;
                foreach (var b in Behaviours())
                    if (!b.started && Ready(b)) { b.started = again = true; Send(b, "Start"); }
            }
            // FixedUpdate runs exactly once per step, and Time.deltaTime is the frame's step.
            // Unity runs it zero or more times per frame, with Time.deltaTime equal to
            // Time.fixedDeltaTime inside it.
            SendToStarted("FixedUpdate");
            SendToStarted("Update");
            RunInvokes();
            foreach (var co in coroutines.ToArray())
                if (!co.endOfFrame && co.IsReady()) Resume(co);
            SendToStarted("LateUpdate");
            foreach (var b in Behaviours())
                if (b.started && Ready(b) && b.GetComponents<Camera>().Any(c => c.enabled)) Send(b, "OnPostRender");
            CheckVisibility();
            drawn.Clear();
            // OnGUI gets one call per step, while Unity calls it at least twice a frame, once for
            // layout and once per repaint or input event. drawn is cleared just before, so it
            // holds only what this step's OnGUI adds.
            SendToStarted("OnGUI");
            foreach (var co in coroutines.ToArray())
                if (co.endOfFrame && co.IsReady()) Resume(co);
        }

        public static void SetField(object target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, AnyInstance | BindingFlags.DeclaredOnly);
                if (f == null) continue;
                if (value != null && !f.FieldType.IsInstanceOfType(value) && value is IConvertible)
                    value = f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : Convert.ChangeType(value, f.FieldType);
                f.SetValue(target, value);
                return;
            }
            // The engine's own components keep their serialized values behind properties.
            var p = target.GetType().GetProperty(field);
            if (p != null && p.CanWrite)
            {
                p.SetValue(target, value);
                return;
            }
            throw new ArgumentException("No field '" + field + "' on " + target.GetType().FullName);
        }

        /// <summary>
        /// Host call: the host's part of a Unity Resources folder. Resources.Load serves the object
        /// under that name; a host builds it inactive, so it never wakes and its copies wake when
        /// activated.
        /// </summary>
        public static void AddResource(string name, Object resource) { Resources.cache[name] = resource; }

        public static void Reset()
        {
            Application.Reset();
            silent = true;
            try
            {
                foreach (var go in objects.OfType<GameObject>().Where(g => g.transform.parent == null).ToArray())
                    try { Destroy(go); } catch (Exception) { }
            }
            finally { silent = false; }
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            drawn.Clear();
            HasQuit = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Resources.cache.Clear();
            Random.InitState(0);
        }

        // ---- deserializer ----

        internal static void InitSerialized(object target)
        {
            for (var t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                }
            }
        }

        // ---- Object.Instantiate: a copy as the deserializer makes it ----

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyHierarchy(original, copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies)
                if (pair.Key is Component c && !(c is Transform)) CopySerialized(c, pair.Value, copies);
            copy.transform.SetParent(parent, false);
            copy.SetActive(original.activeSelf);
            return copy;
        }

        // Built inactive, so nothing in the copy wakes before its fields are filled.
        static GameObject CopyHierarchy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(false);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRot = original.transform.localRot;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.gameObject = copy;
                component.enabledFlag = c.enabledFlag;
                copy.components.Add(component);
                copies[c] = component;
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = CopyHierarchy(child.gameObject, copies);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }

        // Serialized fields, and the engine's own components' properties, with references into
        // the copied hierarchy pointing at the copies; everything else stays as a new component has it.
        static void CopySerialized(Component from, Object to, Dictionary<Object, Object> copies)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), copies));
                if (t.Assembly != typeof(Object).Assembly) continue;
                foreach (var p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && Serializable(p.PropertyType))
                        p.SetValue(to, CopyValue(p.GetValue(from), copies));
            }
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType);
        }

        /// <summary>
        /// Only primitives, enums, strings, engine objects, UnityEngine value types, and arrays or
        /// Lists of these count. Unity also serializes the fields of custom [Serializable] classes
        /// and structs, which here keep whatever a new component gives them, in both Instantiate
        /// and InitSerialized.
        /// </summary>
        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        // Lists and arrays are new copies.
        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o) return copies.TryGetValue(o, out var copy) ? copy : o;
            if (!(value is IList list)) return value;
            var result = value is Array a ? Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
                if (result is Array) result[i] = CopyValue(list[i], copies); else result.Add(CopyValue(list[i], copies));
            return result;
        }

        // ---- messages and activation ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, AnyInstance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[(type, name)] = m;
            return m;
        }

        static object Call(MonoBehaviour b, MethodInfo m)
        {
            try { return m.Invoke(b, null); }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e, b);
                return null;
            }
        }

        internal static void Send(Component c, string message)
        {
            if (!(c is MonoBehaviour b) || c.destroyed) return;
            var m = FindMethod(b.GetType(), message);
            if (m != null && Call(b, m) is IEnumerator routine) StartCoroutine(b, routine, null);
        }

        static MonoBehaviour[] Behaviours() { return objects.OfType<MonoBehaviour>().ToArray(); }

        static bool Ready(Component c) { return c.live && !c.destroyed && c.gameObject.activeInHierarchy; }

        static void SendToStarted(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && Ready(b)) Send(b, message);
        }

        internal static void Awaken(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c.destroyed || !c.gameObject.activeInHierarchy || !c.enabledFlag || c.live) return;
            c.live = true;
            Send(c, "OnEnable");
        }

        internal static void Disable(Component c)
        {
            if (!c.live) return;
            c.live = false;
            Send(c, "OnDisable");
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.destroyed) Awaken(c);
            }
            foreach (var child in go.transform.children.ToArray())
                if (go.activeInHierarchy && child.gameObject.activeSelf) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                Disable(c);
                StopCoroutines(co => co.owner == c);
            }
            foreach (var child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        /// <summary>
        /// Destruction happens at once here: messages are sent, the object leaves the object list
        /// and it reads as destroyed on return. Unity's Object.Destroy defers the actual
        /// destruction until after the current Update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var c in go.components.ToArray()) Disable(c);
                foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (var c in go.components.ToArray()) Remove(c);
                go.transform.parent?.children.Remove(go.transform);
                Forget(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                Disable(c);
                Remove(c);
                c.gameObject.components.Remove(c);
            }
            else Forget(obj);
        }

        static void Remove(Component c)
        {
            if (c.awoken) Send(c, "OnDestroy");
            Forget(c);
            StopCoroutines(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        static void Forget(Object o)
        {
            o.destroyed = true;
            objects.Remove(o);
        }

        // ---- invokes ----

        internal sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.repeat >= 0) inv.at += inv.repeat; else invokes.Remove(inv);
                var m = FindMethod(inv.owner.GetType(), inv.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.owner, m);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!", owner);
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var co in coroutines.Where(c => match(c)).ToArray()) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void Resume(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e, co.owner);
                more = false;
            }
            if (co.done) return;
            if (!more) { Finish(co); return; }
            co.readyFrame = Time.frameCount + 1;
            co.resumeAt = 0;
            co.endOfFrame = false;
            co.operation = null;
            co.inner = null;
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: co.endOfFrame = true; co.readyFrame = Time.frameCount; break;
                case AsyncOperation op: co.operation = op; break;
                case Coroutine inner: co.inner = inner; break;
                case IEnumerator nested: co.inner = StartCoroutine(co.owner, nested, null); break;
            }
        }

        // ---- OnBecameInvisible ----

        static void CheckVisibility()
        {
            // Only SpriteRenderers are tested, and only against Camera.main's view, and only
            // OnBecameInvisible is ever sent. Unity also counts other cameras, including the
            // editor's scene view, and sends OnBecameVisible when a renderer comes into view.
            var cam = Camera.main;
            if (cam == null) return;
            var view = cam.ViewBounds();
            foreach (var r in objects.OfType<SpriteRenderer>().ToArray())
            {
                if (r.destroyed || !r.enabled || !r.gameObject.activeInHierarchy) continue;
                var b = r.bounds;
                bool visible = b.min.x <= view.max.x && b.max.x >= view.min.x && b.min.y <= view.max.y && b.max.y >= view.min.y;
                if (r.wasVisible && !visible)
                    foreach (var mb in r.gameObject.GetComponents<MonoBehaviour>()) Send(mb, "OnBecameInvisible");
                r.wasVisible = visible;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done, endOfFrame;
        internal int readyFrame;
        internal float resumeAt;
        internal AsyncOperation operation;
        internal Coroutine inner;

        internal Coroutine() { }

        internal bool IsReady()
        {
            return !done && Time.frameCount >= readyFrame && Time.time >= resumeAt
                && (operation == null || operation.isDone) && (inner == null || inner.done);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int doneFrame;
        public bool isDone { get { return Time.frameCount >= doneFrame; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 here, while Unity reports intermediate values during
        /// loading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static int renderedFrameCount { get; private set; }

        /// <summary>
        /// There is no cap on the step here. Unity clamps Time.deltaTime to Time.maximumDeltaTime,
        /// but a long step passes through in full and moves time by its whole length times
        /// timeScale.
        /// </summary>
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
            renderedFrameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = renderedFrameCount = 0;
        }
    }
}
