// Stand-in for UnityEngine's GameObject (Unity engine core), written for this project's scripts.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // The object a component is being constructed for, so its constructor can already reach it.
        [ThreadStatic] internal static GameObject constructingFor;

        internal List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool isDontDestroyOnLoad;
        private bool _activeSelf = true;
        private string _tag = "Untagged";

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            StandInEngine.Register(this);
            AddComponent(typeof(Transform));
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        // A bare object for Instantiate: no Transform, not registered yet.
        internal GameObject(string name, bool activeSelf)
        {
            this.name = name;
            _activeSelf = activeSelf;
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf)
                {
                    return false;
                }
                Transform parent = _transform is null ? null : _transform._parent;
                return parent is null || parent.gameObject.activeInHierarchy;
            }
        }

        public string tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return _tag == tag;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            StandInEngine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType) && _transform is not null)
            {
                if (componentType == typeof(RectTransform) && !(_transform is RectTransform))
                {
                    return ReplaceTransform();
                }
                return componentType.IsInstanceOfType(_transform) ? _transform : null;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type needed = require.m_Type0;
                if (needed != null && !needed.IsAbstract && GetComponent(needed) is null)
                {
                    AddComponent(needed);
                }
            }
            Component component = Create(componentType);
            if (component is Transform t)
            {
                _transform = t;
            }
            components.Add(component);
            StandInEngine.Register(component);
            StandInEngine.Sync(component);
            return component;
        }

        private Component Create(Type type)
        {
            GameObject previous = constructingFor;
            constructingFor = this;
            try
            {
                Component component = (Component)Activator.CreateInstance(type, true);
                component._gameObject = this;
                return component;
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                constructingFor = previous;
            }
        }

        // UI objects: the plain Transform gives way to a RectTransform holding the same place in the hierarchy.
        private RectTransform ReplaceTransform()
        {
            Transform old = _transform;
            RectTransform rect = (RectTransform)Create(typeof(RectTransform));
            rect.TakePlaceOf(old);
            components[components.IndexOf(old)] = rect;
            _transform = rect;
            old.isDestroyed = true;
            StandInEngine.Unregister(old);
            StandInEngine.Register(rect);
            return rect;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(this, false, found, true);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found, false);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = _transform; t is not null; t = t._parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    T found = t.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        // Depth first, this object first; inactive objects are skipped unless asked for.
        private static bool Collect<T>(GameObject go, bool includeInactive, List<T> found, bool selfOnly, int limit = int.MaxValue)
        {
            if (!includeInactive && !selfOnly && !go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                    if (found.Count >= limit)
                    {
                        return true;
                    }
                }
            }
            if (selfOnly)
            {
                return false;
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                if (Collect(child.gameObject, includeInactive, found, false, limit))
                {
                    return true;
                }
            }
            return false;
        }

        // Calls the named method (no parameter, or one taking the value) on every component of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                received |= StandInEngine.SendWithValue(c, methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
