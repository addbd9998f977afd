// Stand-in for UnityEngine's Transform (Unity engine core), written for this project's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 _localPosition = Vector3.zero;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        // Set true whenever the transform (or a parent of it) changes; the scripts reset it.
        public bool hasChanged { get; set; } = true;

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; MarkChanged(); }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; MarkChanged(); }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; MarkChanged(); }
        }

        public Vector3 position
        {
            get { return _parent is null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { localPosition = _parent is null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? _localRotation : _parent.rotation * _localRotation; }
            set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // This stub multiplies the local scales component by component and ignores every
            // rotation. Unity derives lossyScale from the world matrix, so the two can differ
            // under a rotated parent with non-uniform scale.
            get { return _parent is null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t._parent is not null)
                {
                    t = t._parent;
                }
                return t;
            }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        // worldPositionStays keeps the world position, rotation and (as far as it can) scale.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent is not null && parent.isDestroyed)
            {
                parent = null;
            }
            for (Transform t = parent; t is not null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make a transform a child of itself or of one of its children.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (!ReferenceEquals(_parent, parent))
            {
                if (_parent is not null)
                {
                    _parent._children.Remove(this);
                }
                _parent = parent;
                if (parent is not null)
                {
                    parent._children.Add(this);
                }
            }
            if (worldPositionStays)
            {
                _localPosition = parent is null ? worldPosition : parent.InverseTransformPoint(worldPosition);
                _localRotation = parent is null ? worldRotation : Quaternion.Inverse(parent.rotation) * worldRotation;
                _localScale = parent is null ? worldScale : Divide(worldScale, parent.lossyScale);
            }
            MarkChanged();
            StandInEngine.SyncTree(gameObject);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 inParent = _localPosition + _localRotation * Vector3.Scale(_localScale, position);
            return _parent is null ? inParent : _parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 inParent = _parent is null ? position : _parent.InverseTransformPoint(position);
            return Divide(Quaternion.Inverse(_localRotation) * (inParent - _localPosition), _localScale);
        }

        public Vector3 InverseTransformVector(Vector3 vector)
        {
            Vector3 inParent = _parent is null ? vector : _parent.InverseTransformVector(vector);
            return Divide(Quaternion.Inverse(_localRotation) * inParent, _localScale);
        }

        public Vector3 InverseTransformVector(float x, float y, float z)
        {
            return InverseTransformVector(new Vector3(x, y, z));
        }

        internal void MarkChanged()
        {
            hasChanged = true;
            foreach (Transform child in _children)
            {
                child.MarkChanged();
            }
        }

        internal override void ResetForClone(GameObject go)
        {
            base.ResetForClone(go);
            _parent = null;
            _children = new List<Transform>();
            hasChanged = true;
        }

        // Takes over another transform's values and its place in the hierarchy (for RectTransform).
        internal void TakePlaceOf(Transform old)
        {
            _localPosition = old._localPosition;
            _localRotation = old._localRotation;
            _localScale = old._localScale;
            _parent = old._parent;
            if (_parent is not null)
            {
                _parent._children[_parent._children.IndexOf(old)] = this;
            }
            _children = old._children;
            foreach (Transform child in _children)
            {
                child._parent = this;
            }
            old._parent = null;
            old._children = new List<Transform>();
            hasChanged = true;
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }
}
