// Stand-in for UnityEngine's Behaviour (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        // Switching it on an active object sends OnEnable / OnDisable.
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                StandInEngine.Sync(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && _gameObject is not null && _gameObject.activeInHierarchy; }
        }
    }
}
