/*
 * Replaces the scene's lightmaps with the assigned textures when enabled, in edit mode as well as
 * play mode. Each lightmap is paired with the shadow mask at the same index.
 */
using UnityEngine;


namespace Code.com.dravevik.general.lighting
{
    [ExecuteInEditMode]
    public class LightMapSetter : MonoBehaviour
    {
        public bool onEnable = true;
        public Texture2D[] lightmaps;
        public Texture2D[] shadowMasks;

        private void OnEnable()
        {
            if (onEnable) SetLightmap();
        }

        public void SetLightmap()
        {
            // An empty list leaves the current lightmaps untouched.
            if (lightmaps.Length == 0)
            {
                return;
            }

            LightmapData[] lightmapDatas = new LightmapData[lightmaps.Length];
            for (int i = 0; i < lightmapDatas.Length; i++)
            {
                lightmapDatas[i] = new LightmapData();
                lightmapDatas[i].lightmapColor = lightmaps[i];
                // shadowMasks needs at least as many entries as lightmaps.
                lightmapDatas[i].shadowMask = shadowMasks[i];
            }

            LightmapSettings.lightmaps = lightmapDatas;
        }
    }
}
