/*
 * Bakes a list of Standard-shader materials into two small atlas textures. Each material gets a
 * 4×4 texel cell holding its colour in the albedo texture, and its metallic and smoothness values
 * in the metallic texture. Combine builds two sets of Standard materials, one with and one without
 * specular highlights, covering all four render modes, then fills the textures. ApplyToProBuilder
 * and ApplyToMesh take a single-material mesh, point every UV0 at that material's cell centre, and
 * swap the renderer to the combined material with the same mode and highlight setting. Combine
 * must run first, since GetUV divides by side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.ProBuilder;
using UnityEngine.Rendering;

namespace com.dravevik.general.materials
{
	[CreateAssetMenu(
		fileName = "CombinedMaterial",
		menuName = "CombinedMaterial"
	)]
	public class CombinedMaterial : ScriptableObject
	{
		public List<Material> materials;
		public MaterialSet combined;
		public MaterialSet combinedH;
		public Texture2D albedoTexture;
		public Texture2D metallicTexture;

		public int side = 0;

		/// <summary>
		/// Shared by every instance and looked up only once.
		/// </summary>
		private static Shader _standard;
		// @formatter:on

		public MaterialSet CreateSet(bool highlights)
		{
			return new MaterialSet {
				opaque = CreateMaterial(
					RenderMode.Opaque,
					highlights
				),
				cutout = CreateMaterial(
					RenderMode.Cutout,
					highlights
				),
				fade = CreateMaterial(
					RenderMode.Fade,
					highlights
				),
				transparent = CreateMaterial(
					RenderMode.Transparent,
					highlights
				)
			};
		}

		private Material CreateMaterial(
			RenderMode mode,
			bool highlights
		) {
			if (_standard == null) {
				_standard = Shader.Find("Standard");
			}

			// @formatter:off
			Material material = new Material(_standard);

			// The mode is stored as its numeric enum value. GetMatchingMaterial reads it back with
			// the same cast.
			material.SetFloat("_Mode", (float) mode);

			material.SetFloat("_SpecularHighlights", highlights ? 1 : 0);
			material.SetKeyword(new LocalKeyword(_standard, "_SPECULARHIGHLIGHTS_OFF"), ! highlights);

			material.SetFloat("_GlossyReflections", 0);
			material.SetKeyword(new LocalKeyword(_standard, "_GLOSSYREFLECTIONS_OFF"), true);

			// The blend states, depth write, keywords and render queue follow the mode, as the
			// Standard shader's own editor sets them.
			bool blended = mode == RenderMode.Fade || mode == RenderMode.Transparent;
			material.SetOverrideTag("RenderType", blended ? "Transparent" : mode == RenderMode.Cutout ? "TransparentCutout" : "");
			material.SetFloat("_SrcBlend", (float) (mode == RenderMode.Fade ? BlendMode.SrcAlpha : BlendMode.One));
			material.SetFloat("_DstBlend", (float) (blended ? BlendMode.OneMinusSrcAlpha : BlendMode.Zero));
			material.SetFloat("_ZWrite", blended ? 0 : 1);
			material.SetKeyword(new LocalKeyword(_standard, "_ALPHATEST_ON"), mode == RenderMode.Cutout);
			material.SetKeyword(new LocalKeyword(_standard, "_ALPHABLEND_ON"), mode == RenderMode.Fade);
			material.SetKeyword(new LocalKeyword(_standard, "_ALPHAPREMULTIPLY_ON"), mode == RenderMode.Transparent);
			// A queue of -1 makes the material use its shader's own queue, which opaque mode
			// relies on.
			material.renderQueue = blended ? (int) RenderQueue.Transparent : mode == RenderMode.Cutout ? (int) RenderQueue.AlphaTest : -1;
			// @formatter:on

			return material;
		}

		// @formatter:off
		public void Combine()
		{
			// Sets are rebuilt only when missing, so existing materials survive repeated runs.
			if (
				combined == null
				|| combined.opaque == null
			) {
				combined = CreateSet(false);
			}

			if (
				combinedH == null
				|| combinedH.opaque == null
			) {
				combinedH = CreateSet(true);
			}

			side = 0;
			// Up to 1024 materials gives 32 cells per side, so 128×128 texels. Up to 4096 gives 64
			// cells, so 256×256. With more, side stays 0, no textures are created, and the cell
			// loops do nothing.
			if (materials.Count <= 32 * 32) {
				side = 32;
				albedoTexture = new Texture2D(
					32 * 4,
					32 * 4,
					TextureFormat.ARGB32,
					false
				);
				metallicTexture = new Texture2D(
					32 * 4, 
					32 * 4,
					TextureFormat.ARGB32,
					false
				);
			} else if (materials.Count <= 64 * 64) {
				side = 64;
				albedoTexture = new Texture2D(
					64 * 4,
					64 * 4,
					TextureFormat.ARGB32, 
					false
				);
				metallicTexture = new Texture2D(
					64 * 4,
					64 * 4,
					TextureFormat.ARGB32,
					false
				);
			}

			if (
				albedoTexture != null
			) {
				Color[] albedoColors = albedoTexture.GetPixels();
				Color[] metallicColors = metallicTexture.GetPixels();

				int count = 0;
				for (
					int sheetY = 0;
					sheetY < side;
					sheetY++
				) {
					for (
						int sheetX = 0; 
						sheetX < side; 
						sheetX++
					) {
						if (count < materials.Count) {
							Material mat = materials[count];
							count++;

							Color colour = Color.white;
							// A null entry still takes a cell, filled with white, metallic 1 and
							// smoothness 1.
							float metallic = 1;
							float smooth = 1;
							if (mat != null) {
								colour = mat.GetColor("_Color");
								metallic = mat.GetFloat("_Metallic");
								smooth = mat.GetFloat("_Glossiness");
							}

							// Metallic goes in red and smoothness in alpha, the layout the
							// Standard shader reads from _MetallicGlossMap.
							Color met = new Color(metallic, 0, 0, smooth);

							for (
								int pixelY = sheetY * 4; 
								pixelY < (sheetY * 4) + 4; 
								pixelY++
							) {
								for (
									int pixelX = sheetX * 4; 
									pixelX < (sheetX * 4) + 4; 
									pixelX++
								) {
									// Texture rows are side*4 texels wide, so pixelX selects the
									// row and pixelY the column. Material k lands in columns
									// (k/side)*4 to +3 and rows (k%side)*4 to +3. For k = 33 with
									// side 32, that is columns 4–7 and rows 4–7.
									int index = pixelY + pixelX * side * 4;
									albedoColors[index] = colour;
									metallicColors[index] = met;
								}
							}
						}
					}
				}

				albedoTexture.SetPixels(albedoColors);
				metallicTexture.SetPixels(metallicColors);

				albedoTexture.Apply();
				metallicTexture.Apply();
			}
		}

		private Vector2 GetUV(int materialIndex)
		{
			// This matches the texel layout in Combine: u comes from k/side and v from k%side,
			// both at the cell centre. For k = 33 with side 32, the UV is (1.5/32, 1.5/32), about
			// (0.047, 0.047), which is texel 6 of 128 on each axis.
			int indexX = materialIndex / side;
			int indexY = materialIndex % side;
			float uvX = (indexX + 0.5f) / side;
			float uvY = (indexY + 0.5f) / side;

			Vector2 uv = new Vector2(uvX, uvY);

			return uv;
		}

		public void ApplyToProBuilder(ProBuilderMesh pbm)
		{
			MeshRenderer renderer = pbm.GetComponent<MeshRenderer>();
			if (
				renderer != null
				&& renderer.sharedMaterials.Length == 1
				&& materials.Contains(renderer.sharedMaterial)
			) {
				// A material listed twice uses its first cell.
				int index = materials.IndexOf(renderer.sharedMaterial);

				pbm.ToMesh();
				foreach (Face pbmFace in pbm.faces) {
					// Marking faces manualUV stops ProBuilder from re-projecting UVs over the
					// values written below.
					pbmFace.manualUV = true;
				}

				{
					Vector2 uv = GetUV(index);

					List<Vector4> uvs = new List<Vector4>();
					pbm.GetUVs(0, uvs);
					// Every UV0 point collapses to one cell centre, so the whole mesh samples one
					// flat colour. The z and w components are kept.
					for (int i = 0; i < uvs.Count; i++) {
						Vector4 uv1 = uvs[i];
						uv1.x = uv.x;
						uv1.y = uv.y;
						uvs[i] = uv1;
					}

					pbm.SetUVs(0, uvs);
				}
				pbm.Refresh();

				Material material = GetMatchingMaterial(renderer.sharedMaterial);
				renderer.sharedMaterial = material;
			}
		}

		/// <returns>-1 = not combined, 0+ = index</returns>
		public int ApplyToMesh(
			Mesh mesh,
			MeshRenderer renderer
		) {
			// Returns -1 without changes when the mesh or renderer is null, the renderer has more
			// than one material, or its material is not in the list.
			if (
				mesh != null
				&& renderer != null
				&& renderer.sharedMaterials.Length == 1
				&& materials.Contains(renderer.sharedMaterial)
			) {
				int index = materials.IndexOf(renderer.sharedMaterial);

				Vector2 uv = GetUV(index);
				Debug.Log(uv.x);
				Debug.Log(uv.y);

				{
					List<Vector4> uvs = new List<Vector4>();
					mesh.GetUVs(0, uvs);
					for (int i = 0; i < uvs.Count; i++) {
						Vector4 uv1 = uvs[i];
						uv1.x = uv.x;
						uv1.y = uv.y;
						uvs[i] = uv1;
					}

					mesh.SetUVs(0, uvs);
				}

				mesh.Optimize();
				
				mesh.MarkModified();
				// Passing false keeps the CPU copy of the mesh readable after upload.
				mesh.UploadMeshData(false);

				Material material = GetMatchingMaterial(renderer.sharedMaterial);
				renderer.sharedMaterial = material;

				return index;
			}

			return -1;
		}

		private Material GetMatchingMaterial(Material material)
		{
			float spec = material.GetFloat("_SpecularHighlights");
			// A _SpecularHighlights value of zero or below selects the set without highlights. A
			// _Mode outside the four render modes throws.
			RenderMode mode = (RenderMode) (int) material.GetFloat("_Mode");

			switch (mode) {
				case RenderMode.Opaque:
					if (spec <= 0)
						return combined.opaque;
					else
						return combinedH.opaque;
				case RenderMode.Cutout:
					if (spec <= 0)
						return combined.cutout;
					else
						return combinedH.cutout;
				case RenderMode.Fade:
					if (spec <= 0)
						return combined.fade;
					else
						return combinedH.fade;
				case RenderMode.Transparent:
					if (spec <= 0)
						return combined.transparent;
					else
						return combinedH.transparent;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		// @formatter:on
	}
}
