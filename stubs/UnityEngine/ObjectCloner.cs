// Stand-in helper (no Unity counterpart): the copying behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // A GameObject is copied with its children and components. Field values are copied (public and private);
    // references into the copied hierarchy (objects, components, transforms, also inside arrays, List<T>
    // and [Serializable] classes, which are copied too) point at the copies; other Objects stay shared.
    internal static class ObjectCloner
    {
        private static readonly MethodInfo _memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        // The engine's own classes keep their state themselves (set up by ResetForClone and below).
        private static readonly HashSet<Type> _coreTypes = new HashSet<Type>
        {
            typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(Transform), typeof(RectTransform), typeof(GameObject), typeof(ScriptableObject),
        };

        internal static Object Clone(Object original, Transform parent, bool useParent)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject;
            if (source is null && original is Component component)
            {
                source = component.gameObject;
            }
            if (source is null)
            {
                Object copy = original.CloneShallow();
                copy.GiveNewId();
                copy.isDestroyed = false;
                copy.destroyPending = false;
                copy.name = original.name + "(Clone)";
                map[original] = copy;
                CopyFields(copy, map);
                return copy;
            }

            List<Component> copies = new List<Component>();
            GameObject root = CopyTree(source, map, copies);
            root.name = source.name + "(Clone)";
            Transform from = source.transform;
            Transform to = root.transform;
            if (useParent && parent)
            {
                to._parent = parent;
                parent._children.Add(to);
            }
            else if (!useParent)
            {
                to._localPosition = from.position;
                to._localRotation = from.rotation;
            }
            foreach (Component c in copies)
            {
                CopyFields(c, map);
            }
            RegisterTree(root);
            StandInEngine.SyncTree(root);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> copies)
        {
            GameObject go = new GameObject(source.name, source.activeSelf);
            go.tag = source.tag;
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy = (Component)c.CloneShallow();
                copy.ResetForClone(go);
                go.components.Add(copy);
                if (copy is Transform t)
                {
                    go._transform = t;
                }
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map, copies);
                childCopy._transform._parent = go._transform;
                go._transform._children.Add(childCopy._transform);
            }
            return go;
        }

        private static void RegisterTree(GameObject go)
        {
            StandInEngine.Register(go);
            foreach (Component c in go.components)
            {
                StandInEngine.Register(c);
            }
            foreach (Transform child in go._transform._children)
            {
                RegisterTree(child.gameObject);
            }
        }

        private static void CopyFields(object target, Dictionary<object, object> map)
        {
            // This stub copies every instance field above the engine's own classes, whether or not
            // it is serialized; Unity's Instantiate copies only serialized fields (public ones or
            // those marked SerializeField) and leaves the rest at their initial values.
            foreach (FieldInfo field in FieldsOf(target.GetType()))
            {
                object value = field.GetValue(target);
                object copy = CopyValue(value, map);
                if (!ReferenceEquals(copy, value))
                {
                    field.SetValue(target, copy);
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            Type type = value.GetType();
            if (value is Object || type.IsValueType || value is string || value is Delegate || value is MemberInfo)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                if (array.Rank == 1 && !type.GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                // A Dictionary gets a new instance that holds the same keys and values, none of
                // them remapped into the copy; Unity does not serialize dictionaries, so its
                // clones do not carry their contents over.
                object copy = Activator.CreateInstance(type, value);
                map[value] = copy;
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                object copy = _memberwiseClone.Invoke(value, null);
                map[value] = copy;
                CopyFields(copy, map);
                return copy;
            }
            return value;
        }

        // Instance fields of the class and its bases, down to the engine's own classes.
        private static FieldInfo[] FieldsOf(Type type)
        {
            if (_fields.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && !_coreTypes.Contains(t); t = t.BaseType)
            {
                list.AddRange(t.GetFields(flags));
            }
            fields = list.ToArray();
            _fields[type] = fields;
            return fields;
        }
    }
}
