// Stand-in for UnityEngine's Object (Unity engine core), written for this project's scripts.
using System;

namespace UnityEngine
{
    public class Object
    {
        private static int _lastId;
        private int _id;
        private string _name = "";
        internal bool isDestroyed;
        internal bool destroyPending;

        public Object()
        {
            _id = NewId();
        }

        internal static int NewId()
        {
            return --_lastId;
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value;
        }

        public int GetInstanceID()
        {
            return _id;
        }

        internal void GiveNewId()
        {
            _id = NewId();
        }

        internal Object CloneShallow()
        {
            return (Object)MemberwiseClone();
        }

        // A destroyed object compares equal to null, as in Unity.
        private static bool IsNull(Object o)
        {
            return o is null || o.isDestroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
            {
                return this == o;
            }
            return other == null && isDestroyed;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)ObjectCloner.Clone(original, null, false);
        }

        /// <summary>
        /// This stub has only these two Instantiate overloads; Unity also offers overloads that
        /// take a position and rotation, or a flag that keeps world space when parenting.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)ObjectCloner.Clone(original, parent, true);
        }

        // Takes effect at the end of the current frame (or of the next one, outside a frame).
        public static void Destroy(Object obj)
        {
            // This stub has no Destroy(obj, t) overload; Unity's version delays destruction by t
            // seconds.
            if (IsNull(obj) || obj.destroyPending)
            {
                return;
            }
            obj.destroyPending = true;
            StandInEngine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component component)
            {
                go = component.gameObject;
            }
            if (IsNull(go))
            {
                return;
            }
            if (go.transform.parent is not null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.isDontDestroyOnLoad = true;
        }
    }
}
