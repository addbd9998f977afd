// Stand-in for UnityEngine's Shader (Unity rendering), written for this project's scripts: a named shader, no source.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, float> _globalFloats = new Dictionary<string, float>();

        static Shader()
        {
            StandInEngine.Cleared += () =>
            {
                _shaders.Clear();
                _globalFloats.Clear();
            };
        }

        // Any name gives a shader of that name, the same one each time.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (!_shaders.TryGetValue(name, out Shader shader) || shader == null)
            {
                shader = new Shader();
                shader.name = name;
                _shaders[name] = shader;
            }
            return shader;
        }

        public static void SetGlobalFloat(string name, float value)
        {
            _globalFloats[name] = value;
        }
    }
}
