// Stand-in for UnityEngine.UI's Graphic (Unity UI), written for this project's scripts: the mesh is built (one quad for the rect), not drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static readonly List<Graphic> _dirty = new List<Graphic>();
        private Color _color = Color.white;
        private UIVertex[] _builtVertices = new UIVertex[0];

        static Graphic()
        {
            StandInEngine.CameraStep += RebuildDirty;
            StandInEngine.Cleared += () => _dirty.Clear();
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual Color color
        {
            get { return _color; }
            set
            {
                if (!_color.Equals(value))
                {
                    _color = value;
                    SetVerticesDirty();
                }
            }
        }

        // stand-in only: the vertices of the mesh last built for this graphic.
        public UIVertex[] builtVertices
        {
            get { return (UIVertex[])_builtVertices.Clone(); }
        }

        // The mesh is rebuilt in the next camera step.
        public virtual void SetVerticesDirty()
        {
            if (!_dirty.Contains(this))
            {
                _dirty.Add(this);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetVerticesDirty();
        }

        // One quad over the rect, corners from the bottom left going clockwise.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform != null ? rectTransform.rect : default(Rect);
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector4(0f, 0f, 0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector4(0f, 1f, 0f, 0f));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector4(1f, 1f, 0f, 0f));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector4(1f, 0f, 0f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        /// <summary>
        /// Unlike Unity, which hands the mesh to a CanvasRenderer, this only keeps the vertices;
        /// the triangles are dropped.
        /// </summary>
        private void Rebuild()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
            {
                if (effect.enabled)
                {
                    effect.ModifyMesh(vh);
                }
            }
            _builtVertices = vh.Vertices();
        }

        private static void RebuildDirty()
        {
            Graphic[] dirty = _dirty.ToArray();
            _dirty.Clear();
            foreach (Graphic graphic in dirty)
            {
                if (graphic != null && graphic.isActiveAndEnabled)
                {
                    try
                    {
                        graphic.Rebuild();
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e, graphic);
                    }
                }
            }
        }
    }
}
