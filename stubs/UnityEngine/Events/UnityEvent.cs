// Stand-in for UnityEngine.Events' UnityEvent and UnityAction (Unity engine core), written for this project's scripts.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        private UnityAction _listeners;

        public void AddListener(UnityAction call)
        {
            _listeners += call;
        }

        public void RemoveListener(UnityAction call)
        {
            _listeners -= call;
        }

        public void RemoveAllListeners()
        {
            _listeners = null;
        }

        public void Invoke()
        {
            _listeners?.Invoke();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private UnityAction<T0> _listeners;

        public void AddListener(UnityAction<T0> call)
        {
            _listeners += call;
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            _listeners -= call;
        }

        public void RemoveAllListeners()
        {
            _listeners = null;
        }

        public void Invoke(T0 arg0)
        {
            _listeners?.Invoke(arg0);
        }
    }
}
