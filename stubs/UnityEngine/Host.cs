// Stand-in for the Unity engine: the host's part that the engine plays in Unity, the frame
// loop, messages, coroutines, Instantiate and Destroy, and scene loading. Its public members
// are not in Unity: the start uses them to name layers, register scenes, set input and run
// frames. Not the engine; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static int frame;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> keysDown = new HashSet<string>();
        static HashSet<string> pendingKeys = new HashSet<string>();
        internal static Vector2 scrollDelta;
        static Vector2 pendingScroll;
        internal static readonly string[] layerNames = new string[32];
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly List<Action> sceneBuilders = new List<Action>();
        internal static int pendingScene = -1;
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static Host()
        {
            layerNames[0] = "Default";
            layerNames[1] = "TransparentFX";
            layerNames[2] = "Ignore Raycast";
            layerNames[4] = "Water";
            layerNames[5] = "UI";
        }

        public static void NameLayer(int layer, string name) { layerNames[layer] = name; }

        // Scenes are numbered in the order they are first registered.
        public static void RegisterScene(string name, Action build)
        {
            var index = sceneNames.IndexOf(name);
            if (index >= 0) { sceneBuilders[index] = build; return; }
            sceneNames.Add(name);
            sceneBuilders.Add(build);
        }

        // Destroys every scene object at once and builds the scene.
        public static void LoadScene(int index)
        {
            foreach (var root in LiveComponents().Select(c => c.gameObject).Where(go => go.transform.parent == null).Distinct().ToList())
                DestroyNow(root);
            components.RemoveAll(c => c.destroyed);
            coroutines.Clear();
            destroys.Clear();
            Physics2D.Clear();
            pendingScene = -1;
            sceneBuilders[index]();
        }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        // Pressed for the next frame only.
        public static void PressKey(string name) { pendingKeys.Add(name); }

        public static void Scroll(float y) { pendingScroll = new Vector2(0, pendingScroll.y + y); }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        // One frame: starts, triggers, updates, coroutines, then destroys and a requested load.
        public static void Frame()
        {
            frame++;
            keysDown = pendingKeys;
            pendingKeys = new HashSet<string>();
            scrollDelta = pendingScroll;
            pendingScroll = new Vector2(0, 0);

            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => b.awoken && !b.started).ToList()).Count > 0)
                foreach (var behaviour in starting)
                {
                    if (behaviour.started || !Runs(behaviour)) continue;
                    behaviour.started = true;
                    SendMessage(behaviour, "Start");
                }

            Physics2D.Step();

            foreach (var behaviour in Behaviours().ToList())
                if (behaviour.started && Runs(behaviour)) SendMessage(behaviour, "Update");

            foreach (var routine in coroutines.ToList())
                if (routine.steppedFrame != frame && Ready(routine)) Step(routine);
            coroutines.RemoveAll(c => c.done);

            var due = destroys.Where(d => d.Value <= Time.time).ToList();
            destroys.RemoveAll(due.Contains);
            foreach (var d in due) DestroyNow(d.Key);
            components.RemoveAll(c => c.destroyed);

            if (pendingScene >= 0) LoadScene(pendingScene);
            keysDown.Clear();
            scrollDelta = new Vector2(0, 0);
        }

        static IEnumerable<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>().Where(Runs); }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static IEnumerable<Component> LiveComponents() { return components.Where(c => !c.destroyed); }

        internal static void Register(Component component) { components.Add(component); }

        internal static void SendMessage(MonoBehaviour target, string name, params object[] args)
        {
            var type = target.GetType();
            var key = type.FullName + "." + name;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                // The most derived declaration wins, whatever its visibility.
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                messages[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void RefreshActive(GameObject root)
        {
            var changed = new List<KeyValuePair<GameObject, bool>>();
            Walk(root, changed);
            foreach (var pair in changed)
                foreach (var component in pair.Key.components.ToList())
                    if (!component.destroyed && pair.Key.activeCache == pair.Value) component.OnActiveChanged(pair.Value);
        }

        static void Walk(GameObject go, List<KeyValuePair<GameObject, bool>> changed)
        {
            var parent = go.transform.parentTransform;
            var active = go.activeSelf && (parent == null || parent.gameObject.activeCache);
            if (active != go.activeCache)
            {
                go.activeCache = active;
                changed.Add(new KeyValuePair<GameObject, bool>(go, active));
            }
            foreach (var child in go.transform.children) Walk(child.gameObject, changed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            if (c.done) return false;
            if (c.waitFor is WaitForSeconds) return Time.time > c.resumeAt;
            var inner = c.waitFor as Coroutine;
            return inner == null || inner.done;
        }

        static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogError(e);
                return;
            }
            c.waitFor = c.routine.Current;
            var wait = c.waitFor as WaitForSeconds;
            if (wait != null) c.resumeAt = Time.time + wait.seconds;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj != null) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            var component = obj as Component;
            if (component is Transform) go = component.gameObject;
            if (go != null)
            {
                go.transform.SetParent(null);
                Kill(go);
                return;
            }
            if (component != null)
            {
                component.gameObject.components.Remove(component);
                Stop(component);
            }
            obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            foreach (var component in go.components) Stop(component);
            go.destroyed = true;
        }

        static void Stop(Component component)
        {
            component.destroyed = true;
            var behaviour = component as MonoBehaviour;
            if (behaviour != null) StopCoroutines(behaviour);
        }

        // Copies the whole hierarchy; references into it point at the copies.
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            copy.SetActive(source.activeSelf);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(false);
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform) && !c.destroyed))
                map[component] = copy.AddComponent(component.GetType());
            foreach (var child in source.transform.children)
            {
                var childCopy = Clone(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }

        // Engine components keep all their state; scripts keep what Unity serializes.
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var field in t.GetFields(Declared))
                    if (!field.IsInitOnly && !field.IsNotSerialized && (t.Assembly == typeof(Host).Assembly || Serialized(field)))
                        field.SetValue(copy, CopyValue(field.GetValue(source), map));
        }

        static bool Serialized(FieldInfo field)
        {
            return (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && Serializable(field.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Host).Assembly || t.IsSerializable;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            var type = value.GetType();
            var reference = value as Object;
            Object mapped;
            if (reference != null) return map.TryGetValue(reference, out mapped) ? mapped : reference;
            if (type.IsPrimitive || type.IsEnum || value is string || type.Assembly == typeof(Host).Assembly) return value;
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            var result = Activator.CreateInstance(type, true);
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsInitOnly && Serialized(field)) field.SetValue(result, CopyValue(field.GetValue(value), map));
            return result;
        }
    }
}
