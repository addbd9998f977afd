using UnityEngine;

namespace com.dravevik.general.reset
{
    /// <summary>
    /// Base for components that put something back to its starting state when asked.
    /// </summary>
    public abstract class AbstractResetter : MonoBehaviour
    {
        public abstract void DoReset();
    }
}
