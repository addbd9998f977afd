/*
 * Sets a light's intensity in Awake from the first list entry whose platform is PC or NONE.
 * Entries are checked in list order. If none match, the intensity stays as set in the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Code.com.dravevik.general.lighting
{
    /// <summary>
    /// Serializable so the list of settings can be edited in the inspector.
    /// </summary>
    [Serializable]
    public class PlatformLightSetting
    {
        public PlatformForLighting platform;
        public float intensity = 0f;
    }
    public class PlatformLightSettings : MonoBehaviour
    {
        public List<PlatformLightSetting> settings;
        public Light light;

        void Awake()
        {
            foreach (var setting in settings)
            {
                if (setting.platform == PlatformForLighting.PC || setting.platform == PlatformForLighting.NONE)
                {
                    ApplySetting(setting);
                    break;
                }
            }
        }

        void ApplySetting(PlatformLightSetting setting)
        {
            light.intensity = setting.intensity;
        }
    }
}
