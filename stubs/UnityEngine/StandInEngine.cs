// Stand-in only (no Unity counterpart): the engine loop that plays Unity's part, driven by the example program or the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandInEngine
    {
        private static readonly List<GameObject> _gameObjects = new List<GameObject>();
        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _pendingDestroys = new List<Object>();
        private static readonly Dictionary<(Type, string, int, int), MethodInfo> _methods = new Dictionary<(Type, string, int, int), MethodInfo>();
        private static bool _inFrame;

        // Raised in each frame after LateUpdate: the cameras render (modules).
        internal static event Action CameraStep;

        // Raised by Clear, after every object is gone: other stand-ins reset their statics.
        internal static event Action Cleared;

        // The live (not destroyed) GameObjects, in creation order; a copy, safe to change the scene while reading.
        internal static IEnumerable<GameObject> AllGameObjects
        {
            get { return _gameObjects.Where(go => !go.isDestroyed).ToArray(); }
        }

        // Runs one frame: Start, Update, coroutines, LateUpdate, camera step, OnGUI, end-of-frame coroutines, Destroys.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            if (_inFrame)
            {
                throw new InvalidOperationException("StandInEngine.Frame cannot run inside a frame.");
            }
            _inFrame = true;
            try
            {
                Time.BeginFrame(deltaTime);
                Input.BeginFrame();
                RunStarts();
                // This stub sends no FixedUpdate. Unity runs FixedUpdate and physics on a fixed
                // time step, zero or more times per frame, before Update.
                SendToLive("Update");
                RunCoroutines(false);
                SendToLive("LateUpdate");
                RaiseEach(CameraStep);
                // This stub sends OnGUI once per frame. Unity may call it several times in a
                // frame, once for each GUI event such as layout and repaint.
                SendToLive("OnGUI");
                RunCoroutines(true);
                // This stub carries out queued destroys only here, after the camera step and
                // OnGUI. Unity carries out Object.Destroy after the current Update loop but before
                // rendering, so in Unity a destroyed component gets no LateUpdate or OnGUI in that
                // frame.
                ProcessDestroys();
            }
            finally
            {
                _inFrame = false;
            }
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        // Sends OnApplicationQuit to every live component.
        public static void Quit()
        {
            foreach (Component c in _components.ToArray())
            {
                if (!c.isDestroyed)
                {
                    Send(c, "OnApplicationQuit");
                }
            }
        }

        // Destroys every object at once (OnDisable, OnDestroy), resets the engine's statics and raises Cleared.
        public static void Clear()
        {
            if (_inFrame)
            {
                throw new InvalidOperationException("StandInEngine.Clear cannot run inside a frame.");
            }
            foreach (GameObject go in _gameObjects.ToArray())
            {
                if (!go.isDestroyed && go.transform._parent is null)
                {
                    DestroyNow(go);
                }
            }
            foreach (Object o in _pendingDestroys)
            {
                DestroyNow(o);
            }
            _gameObjects.Clear();
            _components.Clear();
            _coroutines.Clear();
            _pendingDestroys.Clear();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Screen.Reset();
            Cursor.Reset();
            QualitySettings.Reset();
            RaiseEach(Cleared);
        }

        // Each handler runs even if another throws; the exception is logged, as Unity does.
        private static void RaiseEach(Action handlers)
        {
            if (handlers == null)
            {
                return;
            }
            foreach (Action handler in handlers.GetInvocationList())
            {
                try
                {
                    handler();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void Register(GameObject go)
        {
            _gameObjects.Add(go);
        }

        internal static void Register(Component component)
        {
            component.registered = true;
            _components.Add(component);
        }

        internal static void Unregister(Component component)
        {
            component.registered = false;
            _components.Remove(component);
        }

        internal static void QueueDestroy(Object obj)
        {
            _pendingDestroys.Add(obj);
        }

        internal static void StartCoroutine(Coroutine coroutine)
        {
            _coroutines.Add(coroutine);
            coroutine.Step();
        }

        // Brings a component's messages in line with its state: Awake once its object is active,
        // then OnEnable / OnDisable as it turns on or off; coroutines stop when the object goes inactive.
        internal static void Sync(Component c)
        {
            if (!c.registered || c.isDestroyed)
            {
                return;
            }
            GameObject go = c.gameObject;
            if (go.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.isDestroyed)
                {
                    return;
                }
            }
            bool active = go.activeInHierarchy;
            bool on = active && (!(c is Behaviour b) || b.enabled);
            if (on && !c.isOn)
            {
                c.isOn = true;
                Send(c, "OnEnable");
            }
            else if (!on && c.isOn)
            {
                c.isOn = false;
                Send(c, "OnDisable");
            }
            if (!active && c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
        }

        // Sync for every component of the object and of its children, parents first.
        internal static void SyncTree(GameObject go)
        {
            if (go.isDestroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Sync(c);
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                SyncTree(child.gameObject);
            }
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in _components.ToArray())
                {
                    if (c.isOn && !c.started && !c.isDestroyed)
                    {
                        c.started = true;
                        any = true;
                        Send(c, "Start");
                    }
                }
            }
        }

        private static void SendToLive(string message)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c.isOn && c.started && !c.isDestroyed)
                {
                    Send(c, message);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co.done || co.WaitsForEndOfFrame != endOfFrame || (!endOfFrame && !co.Ready()))
                {
                    continue;
                }
                co.Step();
            }
            _coroutines.RemoveAll(co => co.done);
        }

        private static void ProcessDestroys()
        {
            while (_pendingDestroys.Count > 0)
            {
                Object[] batch = _pendingDestroys.ToArray();
                _pendingDestroys.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            _components.RemoveAll(c => c.isDestroyed);
            _gameObjects.RemoveAll(go => go.isDestroyed);
            _coroutines.RemoveAll(co => co.done);
        }

        // At once, with OnDisable and OnDestroy; also used by the scene stand-in to close scenes in Single mode.
        internal static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        TurnOff(c);
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        EndComponent(c);
                    }
                    g.isDestroyed = true;
                }
                Transform parent = go.transform._parent;
                if (parent is not null)
                {
                    parent._children.Remove(go.transform);
                    go.transform._parent = null;
                }
            }
            else if (obj is Transform)
            {
                obj.destroyPending = false;
                Debug.LogError("Destroying the Transform component of a GameObject is not allowed; destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                TurnOff(component);
                EndComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                if (obj is ScriptableObject)
                {
                    Send(obj, "OnDisable");
                    Send(obj, "OnDestroy");
                }
                obj.isDestroyed = true;
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform._children)
            {
                CollectTree(child.gameObject, tree);
            }
        }

        private static void TurnOff(Component c)
        {
            if (c.isOn)
            {
                c.isOn = false;
                Send(c, "OnDisable");
            }
        }

        private static void EndComponent(Component c)
        {
            if (c.isDestroyed)
            {
                return;
            }
            if (c.awoken)
            {
                Send(c, "OnDestroy");
            }
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            c.isDestroyed = true;
        }

        // Calls a parameterless engine message declared on the object's class or a base (any visibility).
        // An exception is logged, as Unity does, and the loop goes on.
        internal static void Send(object target, string message)
        {
            // This stub drops the message's return value. A Start or other message declared to
            // return IEnumerator therefore only builds an iterator, and its body never runs, while
            // Unity runs such a Start as a coroutine.
            MethodInfo method = FindMethod(target.GetType(), message, 0, 0);
            if (method != null)
            {
                Invoke(target, method, null);
            }
        }

        // SendMessage: a method taking no parameter or one; returns whether there was one.
        internal static bool SendWithValue(object target, string message, object value)
        {
            MethodInfo method = FindMethod(target.GetType(), message, 0, 1);
            if (method == null)
            {
                return false;
            }
            Invoke(target, method, method.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        internal static void Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException, target as Object);
            }
            catch (ArgumentException e)
            {
                Debug.LogError("Failed to call function " + method.Name + " of class " + target.GetType().Name + ": " + e.Message);
            }
        }

        // Most-derived class first, taking minParams to maxParams parameters; cached per type, name and count.
        internal static MethodInfo FindMethod(Type type, string name, int minParams, int maxParams)
        {
            (Type, string, int, int) key = (type, name, minParams, maxParams);
            if (_methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && count >= minParams && count <= maxParams)
                    {
                        found = m;
                        break;
                    }
                }
            }
            _methods[key] = found;
            return found;
        }
    }
}
