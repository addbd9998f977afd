/*
 * Serializable pair recording a MeshRenderer together with a material.
 */
using UnityEngine;

namespace com.dravevik.general.materials
{
	[System.Serializable]
	public class OriginalMaterial
	{
		public MeshRenderer renderer;
		public Material material;
	}
}
