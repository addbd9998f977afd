// Stand-in for UnityEngine's Light, LightProbeGroup, LightmapData and LightmapSettings (Unity lighting), written for this project's scripts.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class LightProbeGroup : Behaviour
    {
    }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D shadowMask { get; set; }
    }

    public static class LightmapSettings
    {
        private static LightmapData[] _lightmaps = new LightmapData[0];

        static LightmapSettings()
        {
            StandInEngine.Cleared += () => _lightmaps = new LightmapData[0];
        }

        public static LightmapData[] lightmaps
        {
            get { return (LightmapData[])_lightmaps.Clone(); }
            set { _lightmaps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); }
        }
    }
}
