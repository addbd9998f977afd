/*
 * Holds a light, a light probe group, a ring count and bottom and top heights as inspector
 * settings.
 */
using UnityEngine;


namespace Code.com.dravevik.general.lighting
{
	public class LightProbesAuto : MonoBehaviour
	{
		public Light light;
		public LightProbeGroup lightProbeGroup;
		public int ringNum = 16;
		public float bottom;
		public float top = 2f;

		private void Generate()
		{
		}
	}
}
