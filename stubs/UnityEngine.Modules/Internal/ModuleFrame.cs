// Stand-in helper (no Unity counterpart): frame hooks and engine-message calls shared by the module stand-ins.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ModuleFrame
    {
        private static List<KeyValuePair<int, Action>> _later = new List<KeyValuePair<int, Action>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        static ModuleFrame()
        {
            StandInEngine.CameraStep += RunDue;
            StandInEngine.Cleared += () => _later.Clear();
        }

        // Runs the action in the camera step of a later frame than the current one.
        public static void Later(Action action)
        {
            _later.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        private static void RunDue()
        {
            List<KeyValuePair<int, Action>> due = new List<KeyValuePair<int, Action>>();
            List<KeyValuePair<int, Action>> keep = new List<KeyValuePair<int, Action>>();
            foreach (KeyValuePair<int, Action> entry in _later)
            {
                (entry.Key < Time.frameCount ? due : keep).Add(entry);
            }
            _later = keep;
            foreach (KeyValuePair<int, Action> entry in due)
            {
                try
                {
                    entry.Value();
                }
                catch (Exception e)
                {
                    // Logged, as the engine does, and the frame goes on.
                    Debug.LogException(e);
                }
            }
        }

        // Calls the named message on an enabled component, if its class (or a base) declares it.
        public static void Send(Component component, string name, params object[] args)
        {
            if (component == null || (component is Behaviour b && !b.enabled))
            {
                return;
            }
            MethodInfo method = Find(component.GetType(), name, args.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                // Logged, as the engine does, and the frame goes on.
                Debug.LogException(e.InnerException, component);
            }
        }

        public static bool Has(Component component, string name, int argCount)
        {
            return component != null && Find(component.GetType(), name, argCount) != null;
        }

        private static MethodInfo Find(Type type, string name, int argCount)
        {
            (Type, string, int) key = (type, name, argCount);
            if (_methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            _methods[key] = found;
            return found;
        }
    }
}
