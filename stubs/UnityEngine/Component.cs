// Stand-in for UnityEngine's Component (Unity engine core), written for this project's scripts.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        // Engine bookkeeping: registered with the engine, Awake sent, Start sent, OnEnable sent (and no OnDisable since).
        internal bool registered;
        internal bool awoken;
        internal bool started;
        internal bool isOn;

        public Component()
        {
            _gameObject = GameObject.constructingFor;
        }

        internal override string GetName()
        {
            return _gameObject is null ? base.GetName() : _gameObject.name;
        }

        internal override void SetName(string value)
        {
            if (_gameObject is null)
            {
                base.SetName(value);
            }
            else
            {
                _gameObject.name = value;
            }
        }

        // A fresh copy for Instantiate: new id, on the copied object, not woken yet.
        internal virtual void ResetForClone(GameObject go)
        {
            GiveNewId();
            isDestroyed = false;
            destroyPending = false;
            _gameObject = go;
            registered = false;
            awoken = false;
            started = false;
            isOn = false;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject is null ? null : _gameObject.transform; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return _gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            _gameObject.SendMessage(methodName, value);
        }
    }
}
