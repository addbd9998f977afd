// Stand-in for UnityEngine.EventSystems' UIBehaviour (Unity UI), written for this project's scripts.
namespace UnityEngine.EventSystems
{
    // The engine calls these messages by name; UI classes override them.
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public bool IsDestroyed()
        {
            return this == null;
        }
    }
}
