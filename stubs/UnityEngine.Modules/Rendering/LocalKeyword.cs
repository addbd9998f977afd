// Stand-in for UnityEngine.Rendering's LocalKeyword (Unity rendering), written for this project's scripts.
namespace UnityEngine.Rendering
{
    public struct LocalKeyword
    {
        public LocalKeyword(Shader shader, string name)
        {
            this.name = name;
        }

        public string name { get; }
    }
}
