// Stand-in helper (no Unity counterpart): frame hooks and engine-message calls shared by the module stand-ins.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ModuleFrame
    {
        private static List<KeyValuePair<int, Action>> _later = new List<KeyValuePair<int, Action>>();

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
            MethodInfo method = StandInEngine.FindMethod(component.GetType(), name, args.Length, args.Length);
            if (method != null)
            {
                StandInEngine.Invoke(component, method, args);
            }
        }

        public static bool Has(Component component, string name, int argCount)
        {
            return component != null && StandInEngine.FindMethod(component.GetType(), name, argCount, argCount) != null;
        }
    }
}
