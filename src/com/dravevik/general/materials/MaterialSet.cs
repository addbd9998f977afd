/*
 * Holds one Standard material per render mode. SetTextures gives all four materials the same
 * albedo as _MainTex and the same metallic map as _MetallicGlossMap, so every material must
 * already be assigned.
 */
using System;
using UnityEngine;

namespace com.dravevik.general.materials
{
	[Serializable]
	public class MaterialSet
	{
		public Material opaque;
		public Material cutout;
		public Material fade;
		public Material transparent;

		public void SetTextures(
			Texture2D albedo,
			Texture2D metallic
		) {
			opaque.SetTexture("_MainTex", albedo);
			opaque.SetTexture("_MetallicGlossMap", metallic);

			cutout.SetTexture("_MainTex", albedo);
			cutout.SetTexture("_MetallicGlossMap", metallic);

			fade.SetTexture("_MainTex", albedo);
			fade.SetTexture("_MetallicGlossMap", metallic);

			transparent.SetTexture("_MainTex", albedo);
			transparent.SetTexture("_MetallicGlossMap", metallic);
		}
	}
}
