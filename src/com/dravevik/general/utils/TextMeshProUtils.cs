/*
 * Extension methods that rewrite the alpha of each visible TextMesh Pro character. The alpha
 * applies to all four vertices of the character's quad and comes either from an array or from a
 * function of the character's position. Each method then pushes the vertex colours back to the
 * mesh. textInfo must already hold the generated mesh data.
 */
using System;
using UnityEngine;
using TMPro;

namespace com.dravevik.general.utils {
	public static class TextMeshProUtils {
    	public static void SetCharacterAlphas(this TMP_Text textMesh, float[] alphas, float alphaForRemainingChars = 0.0f) {
    	    if(textMesh.IsDestroyed()) {
                return;
            }
            TMP_TextInfo textInfo = textMesh.textInfo;
            Color32 originalColor = textMesh.color;
            // Limited to the smaller of the parsed-text length and the characterInfo array, so the
            // loop never indexes past characterInfo.
            int numCharacters = textMesh.GetParsedText().Length;
            if(textInfo.characterInfo.Length < numCharacters) numCharacters = textInfo.characterInfo.Length;
            int alphaIndex = 0;
            for (int i = 0; i < numCharacters; i++) {
                if(textInfo.characterInfo[i].isVisible) {
                    int matIndex = textInfo.characterInfo[i].materialReferenceIndex;
                    Color32[] colors = textInfo.meshInfo[matIndex].colors32;
                    int vertexIndex = textInfo.characterInfo[i].vertexIndex;
                    // The default of 0 hides characters beyond the end of the array. Alphas should
                    // lie in 0..1, because the cast to byte truncates and does not clamp. For
                    // example, 0.5 × 255 = 127.5 becomes 127.
                    byte alpha = (byte)(alphaForRemainingChars * 255);
                    // The RGB comes from the quad's first vertex, so a gradient across the quad
                    // becomes that single colour.
                    originalColor = colors[vertexIndex];
                    // Entries are taken per visible character, so invisible characters use none.
                    if(alphas != null && alphaIndex < alphas.Length) {
                        // For example, alphas {1, 0.5} on "a b" give a 255 and b 127, and the
                        // space, being invisible, uses no entry.
                        alpha = (byte)(alphas[alphaIndex] * 255);
                        alphaIndex++;
                    }
                    originalColor.a = alpha;
                    colors[vertexIndex] = originalColor;
                    colors[vertexIndex + 1] = originalColor;
                    colors[vertexIndex + 2] = originalColor;
                    colors[vertexIndex + 3] = originalColor;
                }
            }
            // Pushes the edited colours to the rendered mesh.
            textMesh.UpdateVertexData(TMP_VertexDataUpdateFlags.All);
        }
        public static void SetCharacterAlphasFromPosition(this TMP_Text textMesh, Func<Vector3, float> positionToAlpha) {
            if(textMesh.IsDestroyed()) {
                return;
            }
            TMP_TextInfo textInfo = textMesh.textInfo;
            Color32 originalColor = textMesh.color;
            int numCharacters = textMesh.GetParsedText().Length;
            if(textInfo.characterInfo.Length < numCharacters) numCharacters = textInfo.characterInfo.Length;
            for (int i = 0; i < numCharacters; i++) {
                if(textInfo.characterInfo[i].isVisible) {
                    int matIndex = textInfo.characterInfo[i].materialReferenceIndex;
                    Color32[] colors = textInfo.meshInfo[matIndex].colors32;
                    Vector3[] verticies = textInfo.meshInfo[matIndex].vertices;
                    int vertexIndex = textInfo.characterInfo[i].vertexIndex;
                    originalColor = colors[vertexIndex];
                    // The quad's four vertices are averaged and only the transform's position is
                    // added, with no rotation or scale. With the transform at x = 10 and corners
                    // spanning x 0..2, the midpoint x is 11.
                    Vector3 midPoint = textMesh.transform.position + (verticies[vertexIndex] + verticies[vertexIndex + 1] + verticies[vertexIndex + 2] + verticies[vertexIndex + 3]) / 4.0f;
                    // The function's result is scaled to a byte the same way, so it should also
                    // lie in 0..1.
                    byte alpha = (byte)(positionToAlpha(midPoint) * 255);
                    originalColor.a = alpha;
                    colors[vertexIndex] = originalColor;
                    colors[vertexIndex + 1] = originalColor;
                    colors[vertexIndex + 2] = originalColor;
                    colors[vertexIndex + 3] = originalColor;
                }
            }
            textMesh.UpdateVertexData(TMP_VertexDataUpdateFlags.All);
        }
    }
}
