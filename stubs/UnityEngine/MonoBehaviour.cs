// Stand-in for UnityEngine's MonoBehaviour (Unity engine core), written for this project's scripts.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; } = true;

        internal override void ResetForClone(GameObject go)
        {
            base.ResetForClone(go);
            coroutines = new List<Coroutine>();
        }

        // Runs the routine at once up to its first yield; the engine resumes it in later frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine called with a null routine.");
                return null;
            }
            if (!_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            StandInEngine.StartCoroutine(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                c.Stop();
            }
        }
    }
}
