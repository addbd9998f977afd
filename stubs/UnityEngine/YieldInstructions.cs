// Stand-in for UnityEngine's coroutine yield instructions (Unity engine core), written for this project's scripts.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Resumes once this much scaled time has passed.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Resumes at the end of the frame, after OnGUI.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Checked each frame through the IEnumerator: the routine waits while keepWaiting holds.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !_predicate(); }
        }
    }
}
