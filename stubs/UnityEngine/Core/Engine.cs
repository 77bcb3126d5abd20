// Stand-in plumbing, not Unity API: plays Unity's player loop (scenes, frames, messages, coroutines, destroy, input) for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 60f;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_pendingDestroy = new List<Object>();
        internal static List<GameObject> s_buildList;
        internal static int s_defer;
        internal static int s_assetDepth;
        internal static int s_frame;

        private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        private static readonly List<string> s_sceneOrder = new List<string>();
        private static readonly Dictionary<string, List<Action>> s_prefabBuilders = new Dictionary<string, List<Action>>();
        private static readonly Dictionary<string, List<GameObject>> s_prefabRoots = new Dictionary<string, List<GameObject>>();
        private static readonly Dictionary<string, MethodInfo> s_messages = new Dictionary<string, MethodInfo>();
        private static string s_activeScene;
        private static string s_pendingScene;
        private static bool s_dragging;

        public static event Action afterUpdate;
        public static event Action onReset;

        public static string activeSceneName => s_activeScene;

        // build() makes the scene's root objects; messages wait until it returns and the inspector fields are filled.
        public static void RegisterScene(string name, Action build)
        {
            s_scenes[name] = build;
            if (!s_sceneOrder.Contains(name))
                s_sceneOrder.Add(name);
        }

        // build() makes prefab assets for Resources.LoadAll(folder); several calls for one folder add up.
        public static void RegisterPrefabs(string folder, Action build)
        {
            folder = Resources.Normalize(folder);
            if (!s_prefabBuilders.TryGetValue(folder, out List<Action> builders))
                s_prefabBuilders[folder] = builders = new List<Action>();
            if (!builders.Contains(build))
                builders.Add(build);
        }

        public static void LoadFirstScene(string name)
        {
            s_sceneOrder.Remove(name);
            s_sceneOrder.Insert(0, name);
            Scene old = SceneManager.GetActiveScene();
            BuildScene(name);
            SceneManager.RaiseLoaded(old, SceneManager.GetActiveScene());
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames; i++)
                Step();
        }

        public static void PressKey(KeyCode key) => Input.Press(key);

        // What a press of a button calls: the listeners of its click, for the host to find the button that calls a method.
        public static Delegate[] Listeners(Events.UnityEventBase click) => click.Calls();

        // One frame: physics, Start, Update, coroutines, afterUpdate, pending Destroy, pending LoadScene, input end.
        public static void Step()
        {
            // Each frame sends only Start and Update, with no FixedUpdate or LateUpdate, and
            // Physics2D is simulated once with the frame's delta rather than in the fixed steps of
            // Unity's player loop.
            s_frame++;
            Time.s_time += Time.deltaTime;
            Physics2D.Simulate(Time.deltaTime);
            RunStarts();
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed)
                    Send(mb, "Update");
            RunCoroutines();
            try
            {
                afterUpdate?.Invoke();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            while (s_pendingDestroy.Count > 0)
            {
                Object obj = s_pendingDestroy[0];
                s_pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            if (s_pendingScene != null)
                LoadPendingScene();
            Input.EndFrame();
        }

        // A fresh start for the next test: no objects, time or scene, and no sign-in or purchase approval left in the stand-ins.
        public static void Reset()
        {
            s_pendingScene = null;
            s_pendingDestroy.Clear();
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.m_parent == null)
                    DestroyNow(go);
            foreach (List<GameObject> roots in s_prefabRoots.Values)
                foreach (GameObject root in roots)
                    DestroyNow(root);
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_prefabRoots.Clear();
            Resources.s_placeholders.Clear();
            Time.s_time = 0;
            Time.timeScale = 1f;
            s_frame = 0;
            s_activeScene = null;
            s_dragging = false;
            Input.EndFrame();
            Purchasing.StandInStore.s_approvedForTest = 0;     // a test's approval that no purchase used
            Social.s_localUser.m_authenticated = false;         // the platform's sign-in
            onReset?.Invoke();
        }

        // Touches, to every active IPointerDown/Up/BeginDrag/Drag handler that the touch reaches; false when none does.
        public static bool PointerDown(Vector2 position)
        {
            s_dragging = false;
            List<IPointerDownHandler> handlers = Handlers<IPointerDownHandler>();
            foreach (IPointerDownHandler h in handlers)
                h.OnPointerDown(new PointerEventData { position = position });
            return handlers.Count > 0;
        }

        public static bool PointerDrag(Vector2 position)
        {
            // BeginDrag comes with the first drag call whatever the distance moved, and every
            // handler gets OnDrag; Unity's EventSystem waits for its drag threshold and drags only
            // the object that began the drag.
            if (!s_dragging)
                foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>())
                    h.OnBeginDrag(new PointerEventData { position = position });
            s_dragging = true;
            List<IDragHandler> handlers = Handlers<IDragHandler>();
            foreach (IDragHandler h in handlers)
                h.OnDrag(new PointerEventData { position = position });
            return handlers.Count > 0;
        }

        public static bool PointerUp(Vector2 position)
        {
            s_dragging = false;
            List<IPointerUpHandler> handlers = Handlers<IPointerUpHandler>();
            foreach (IPointerUpHandler h in handlers)
                h.OnPointerUp(new PointerEventData { position = position });
            return handlers.Count > 0;
        }

        /// <summary>
        /// The press position only travels in the event data: every enabled handler that Reaches
        /// gets the press wherever it lies, whereas Unity's EventSystem sends it to the one object
        /// its raycast hits under the pointer.
        /// </summary>
        private static List<T> Handlers<T>()
        {
            List<T> found = new List<T>();
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
                if (mb is T h && mb.enabled && Reaches(mb))
                    found.Add(h);
            return found;
        }

        // Whether a press gets through to its target as Unity's UI raycast would let it: not when a CanvasGroup that holds
        // it blocks raycasts, nor when an active object drawn over it, that does not hold it, covers the canvas that both
        // lie in (the screen, when that is a root canvas or none): an open panel over the screen, or a tab in front of another.
        public static bool Reaches(Component target)
        {
            Transform t = target.transform;
            for (Transform p = t; p != null; p = p.m_parent)
                if (p.gameObject.GetComponent<CanvasGroup>() is CanvasGroup g && g.enabled && !g.blocksRaycasts)
                    return false;
            List<Transform> drawn = new List<Transform>();
            foreach (GameObject go in s_objects)
                if (go.transform.m_parent == null)
                    DrawOrder(go.transform, drawn);
            // Any active object after the target counts as drawn over it, with or without a
            // Graphic; in Unity only graphics with raycastTarget on stop a press.
            for (int i = drawn.IndexOf(t) + 1; i < drawn.Count; i++)
                if (!Holds(drawn[i], t) && Covers((RectTransform)drawn[i], t))
                    return false;
            return true;
        }

        // The active objects in the order Unity draws them: each after its parent and the siblings before it.
        private static void DrawOrder(Transform t, List<Transform> drawn)
        {
            if (!t.gameObject.m_activeSelf)
                return;
            drawn.Add(t);
            foreach (Transform child in t.m_children)
                DrawOrder(child, drawn);
        }

        private static bool Holds(Transform holder, Transform t)
        {
            for (; t != null; t = t.m_parent)
                if (t == holder)
                    return true;
            return false;
        }

        // A root canvas is the screen; a canvas inside another is the size of its rect.
        private static bool Covers(RectTransform over, Transform t)
        {
            Transform canvas = over.m_parent;
            while (canvas != null && canvas.gameObject.GetComponent<Canvas>() == null)
                canvas = canvas.m_parent;
            if (canvas == null || canvas.m_parent == null)
                return over.sizeDelta.x >= Screen.width && over.sizeDelta.y >= Screen.height;
            return Holds(canvas, t) && over.sizeDelta.x >= ((RectTransform)canvas).sizeDelta.x && over.sizeDelta.y >= ((RectTransform)canvas).sizeDelta.y;
        }

        internal static void RequestLoad(string name) => s_pendingScene = name;

        internal static int BuildIndex(string name) => s_sceneOrder.IndexOf(name);

        private static void LoadPendingScene()
        {
            string name = s_pendingScene;
            s_pendingScene = null;
            if (!s_scenes.ContainsKey(name))
            {
                LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            Scene old = SceneManager.GetActiveScene();
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.m_parent == null && !go.m_dontDestroy)
                    DestroyNow(go);
            SceneManager.RaiseUnloaded(old);
            BuildScene(name);
            SceneManager.RaiseLoaded(old, SceneManager.GetActiveScene());
            foreach (GameObject go in s_objects.ToArray())
                if (go.activeInHierarchy)
                    go.Broadcast("OnLevelWasLoaded", BuildIndex(name));
        }

        private static void BuildScene(string name)
        {
            if (!s_scenes.TryGetValue(name, out Action build))
                throw new ArgumentException("Scene '" + name + "' has not been registered.");
            s_activeScene = name;
            List<GameObject> made = Build(build, false);
            foreach (GameObject go in made.ToArray())
                if (go && go.activeInHierarchy && !go.m_isAsset)
                    AwakeObject(go);
        }

        // Runs a builder with messages held back, then fills the inspector fields of what it made.
        private static List<GameObject> Build(Action build, bool assets)
        {
            List<GameObject> made = new List<GameObject>();
            List<GameObject> outer = s_buildList;
            s_buildList = made;
            s_defer++;
            if (assets)
                s_assetDepth++;
            try
            {
                build();
                Inspector.Fill(made, !assets);
            }
            finally
            {
                s_defer--;
                if (assets)
                    s_assetDepth--;
                s_buildList = outer;
            }
            return made;
        }

        internal static List<GameObject> PrefabRoots(string folder)
        {
            if (s_prefabRoots.TryGetValue(folder, out List<GameObject> roots))
                return roots;
            roots = new List<GameObject>();
            if (s_prefabBuilders.TryGetValue(folder, out List<Action> builders))
                foreach (Action build in builders)
                    foreach (GameObject go in Build(build, true))
                        if (go.transform.m_parent == null)
                            roots.Add(go);
            s_prefabRoots[folder] = roots;
            return roots;
        }

        // ---- messages ----

        internal static MethodInfo FindMessage(Type type, string name, Type argType)
        {
            string key = type.FullName + ":" + name + ":" + argType;
            if (s_messages.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)))
                    {
                        found = m;
                        break;
                    }
                }
            s_messages[key] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, null);
            if (m != null)
                Invoke(mb, m, null);
        }

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);

        internal static void LogError(string message) => Console.Error.WriteLine("Error: " + message);

        internal static void AwakeBehaviour(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Send(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_enableSent && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_enableSent = true;
                Send(mb, "OnEnable");
            }
        }

        private static void AwakeObject(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed && go.activeInHierarchy)
                    AwakeBehaviour(mb);
        }

        private static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            AwakeObject(go);
            foreach (Transform child in go.transform.m_children.ToArray())
                AwakeTree(child.gameObject);
        }

        private static void DisableTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_enableSent)
                    {
                        mb.m_enableSent = false;
                        Send(mb, "OnDisable");
                    }
                    StopAll(mb);
                }
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf)
                    DisableTree(child.gameObject);
        }

        // After SetActive or SetParent: OnEnable (Awake the first time) or OnDisable down the hierarchy.
        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (s_defer > 0 || go.m_isAsset || go.m_destroyed)
                return;
            bool now = go.activeInHierarchy;
            if (now && !was)
                AwakeTree(go);
            else if (was && !now)
                DisableTree(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (s_defer > 0 || mb.m_destroyed || mb.gameObject.m_isAsset || !mb.m_awoken)
                return;
            if (mb.m_enabled && !mb.m_enableSent && mb.gameObject.activeInHierarchy)
            {
                mb.m_enableSent = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.m_enabled && mb.m_enableSent)
            {
                mb.m_enableSent = false;
                Send(mb, "OnDisable");
            }
        }

        private static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                    if (!mb.m_started && mb.m_awoken && !mb.m_destroyed && mb.isActiveAndEnabled)
                    {
                        mb.m_started = true;
                        again = true;
                        Send(mb, "Start");
                    }
            }
        }

        // ---- coroutines ----

        internal static void Resume(Coroutine c)
        {
            c.m_frame = s_frame;
            try
            {
                if (!c.m_routine.MoveNext())
                {
                    Finish(c);
                    return;
                }
            }
            catch (Exception e)
            {
                LogException(e);
                Finish(c);
                return;
            }
            // Any yielded value other than WaitForSeconds waits just one frame here, including
            // another coroutine, WaitUntil or WaitForSecondsRealtime, which Unity waits on until
            // the coroutine ends, the condition holds or the real time passes.
            c.m_resumeAt = c.m_routine.Current is WaitForSeconds w ? Time.s_time + w.seconds : double.MinValue;
        }

        internal static void Finish(Coroutine c)
        {
            c.m_done = true;
            c.m_owner.m_coroutines.Remove(c);
            s_coroutines.Remove(c);
        }

        private static void StopAll(MonoBehaviour mb)
        {
            foreach (Coroutine c in mb.m_coroutines.ToArray())
                Finish(c);
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done && c.m_frame != s_frame && Time.s_time + 1e-5 >= c.m_resumeAt)
                    Resume(c);
        }

        // ---- destroy ----

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                if (!go.m_isAsset && go.activeInHierarchy)
                    DisableTree(go);
                SendDestroy(go);
                go.transform.m_parent?.m_children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_enableSent)
                    {
                        mb.m_enableSent = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.m_awoken)
                        Send(mb, "OnDestroy");
                    StopAll(mb);
                    s_behaviours.Remove(mb);
                }
                c.m_gameObject.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else if (!(obj is Component))
                obj.m_destroyed = true;
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed)
                    Send(mb, "OnDestroy");
            foreach (Transform child in go.transform.m_children.ToArray())
                SendDestroy(child.gameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            s_objects.Remove(go);
            foreach (Component c in go.m_components)
            {
                c.m_destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    StopAll(mb);
                    s_behaviours.Remove(mb);
                }
            }
            foreach (Transform child in go.transform.m_children)
                MarkDestroyed(child.gameObject);
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            s_defer++;
            try
            {
                copy = CopyTree(source, map);
                copy.m_name = source.m_name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component c && !(c is Transform))
                        Inspector.CopyFields(c, (Component)pair.Value, map);
                if (parent != null)
                    copy.transform.SetParent(parent, false);
                if (place)
                {
                    copy.transform.position = position;
                    copy.transform.rotation = rotation;
                }
            }
            finally
            {
                s_defer--;
            }
            if (s_defer == 0 && !copy.m_isAsset)
                AwakeTree(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.m_name);
            copy.m_activeSelf = source.m_activeSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            copy.transform.m_localPosition = source.transform.m_localPosition;
            copy.transform.m_localRotation = source.transform.m_localRotation;
            copy.transform.m_localScale = source.transform.m_localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_components)
                if (!(c is Transform) && !c.m_destroyed)
                {
                    Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(made);
                    map[c] = made;
                }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.m_parent = copy.transform;
                copy.transform.m_children.Add(childCopy.transform);
            }
            return copy;
        }
    }
}
