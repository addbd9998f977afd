// Stand-in for UnityEngine's AsyncOperation (Unity engine core), written for this project's scripts: the module that starts one finishes it.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> _completed;
        private float _progress;

        public bool isDone { get; private set; }

        public float progress
        {
            get { return isDone ? 1f : _progress; }
        }

        public bool allowSceneActivation { get; set; } = true;

        // A handler added after the operation is done runs at once, as in Unity.
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value?.Invoke(this);
                }
                else
                {
                    _completed += value;
                }
            }
            remove { _completed -= value; }
        }

        // stand-in only: the module reports how far the operation is (0..1).
        internal void SetProgress(float value)
        {
            _progress = value;
        }

        // stand-in only: the module finishes the operation; isDone turns true and completed is raised once.
        internal void Finish()
        {
            if (isDone)
            {
                return;
            }
            isDone = true;
            Action<AsyncOperation> handlers = _completed;
            _completed = null;
            handlers?.Invoke(this);
        }
    }
}
