// Stand-in for UnityEngine's ScriptableObject (Unity engine core), written for this project's scripts.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        // Made and woken (Awake, OnEnable) like in Unity.
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            StandInEngine.Send(instance, "Awake");
            StandInEngine.Send(instance, "OnEnable");
            return instance;
        }
    }
}
