// Stand-in for UnityEngine's Coroutine (Unity engine core), written for this project's scripts: a running routine the engine resumes each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitingOn;
        private int _yieldFrame;
        private double _resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            _stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame
        {
            get { return _waitingOn is WaitForEndOfFrame; }
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        // Whether what it yielded lets it go on now (never in the frame it yielded).
        internal bool Ready()
        {
            if (_yieldFrame >= Time.frameCount)
            {
                return false;
            }
            switch (_waitingOn)
            {
                case WaitForSeconds _:
                    return Time.timeAsDouble >= _resumeAt - 1e-6;
                case Coroutine other:
                    return other.done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        // Runs the routine to its next yield; a yielded IEnumerator runs nested, at once.
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, owner);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    if (_stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waitingOn = yielded;
                _yieldFrame = Time.frameCount;
                if (yielded is WaitForSeconds wait)
                {
                    _resumeAt = Time.timeAsDouble + wait.seconds;
                }
                return;
            }
        }
    }
}
