// Stand-in for UnityEngine.UI's BaseMeshEffect (Unity UI), written for this project's scripts.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // The Graphic on the same object calls ModifyMesh when it rebuilds its mesh.
    public abstract class BaseMeshEffect : UIBehaviour
    {
        private Graphic _graphic;

        protected Graphic graphic
        {
            get
            {
                if (_graphic == null)
                {
                    _graphic = GetComponent<Graphic>();
                }
                return _graphic;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
        }

        protected override void OnDisable()
        {
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
            base.OnDisable();
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
