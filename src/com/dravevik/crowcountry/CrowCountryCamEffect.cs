/*
 * Runs the camera image through a fixed chain of four passes. A pass given the grain and CRT
 * textures writes into a point-filtered 550x400 texture, and a pass given the dither table writes
 * into 1248x702. A blur pass follows, then a pass given the blurred image, noise and colour matrix
 * writes into a point-filtered 416x234 texture, which is copied to the destination. Awake creates
 * every texture, material, the dither table and the colour matrix once, and OnPreCull can send the
 * camera into one of two intermediate targets. Any pass can be swapped for a plain copy while the
 * chain keeps its resolutions.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace com.dravevik.crowcountry {
    [RequireComponent (typeof (Camera))]
    [ExecuteInEditMode]
    public class CrowCountryCamEffect : MonoBehaviour {
        public Texture2D noise;
        public Texture2D grain;
        public Texture2D crt;

        public bool sourcePoint = true;
        public bool enableSFBFilter = true;
        public bool enablePSXFilter = true;
        public bool enableCRTBlurFilter = true;
        public bool enableCRTPostFilter = true;

        public CamTargetSize camTargetSize;

        /// <summary>
        /// alpha is forced to false in Awake, so the alpha variants of the last two passes run only
        /// if it is set true afterwards.
        /// </summary>
        public bool alpha;
        public bool isSwitch;
        public bool isNewSwitch;
        
        private Camera camera;

        private RenderTexture camRenderTexture1;
        private RenderTexture camRenderTexture2;
        
        private RenderTexture texA550x400;
        private RenderTexture texB1248x702;
        private RenderTexture texC1248x702;
        private RenderTexture texD416x234;

        private Material sfbFilter;
        private Material psxPostProcessingMat;
        private Material crtBlurMaterial;
        private Material crtPostProMaterial;
        private Material crtBlurAlphaMaterial;
        private Material crtPostProAlphaMaterial;
        
        
        protected Matrix4x4 crtBrightnessMat; // brightness
        protected Matrix4x4 crtContrastMat; // contrast
        protected Matrix4x4 crtSaturationMat; // bw saturation
        protected Matrix4x4 crtColorMat;
        
        private int _switchHandheldVsync = 1;
        private int _switchConsoleVsync = 1;
        private bool _isConsoleMode;

        void Awake() {

            alpha = false;
            if (Application.isPlaying) {
                // These global settings change only in play mode, since the component also runs in
                // edit mode. A vSyncCount of 1 with targetFrameRate -1 leaves frame pacing to the
                // display's refresh.
                QualitySettings.vSyncCount = 1;
                Application.targetFrameRate = -1; // disable target frame rate
                QualitySettings.antiAliasing = 0;
            }

            // Ordered Dither
            int[] arr = {
                -4, 0, -3, 1,
                2, -2, 3, -1,
                -3, 1, -4, 0,
                3, -1, 2, -2
            };

            // The table holds four rows of 256 entries: row y, channel x stores the dithered level
            // of input k for cell (x, y), clamped to 0 to 255. Example: k = 100 at cell (0, 0)
            // with offset -4 gives floor(100 - 5.3332) = 94, stored as 94/256.
            var LUTFinal = new Vector4[4 * 256];

            for (var y = 0; y < 4; y++) {
                for (var x = 0; x < 4; x++) {
                    int i = (y * 4) + x;
                    int j = y * 256;

                    for (var k = 0; k < 256; k++) {
                        int a = Mathf.FloorToInt(k + arr[i] * 1.3333f);

                        if (a < 0)
                            a = 0;
                        else if (a > 255)
                            a = 255;

                        LUTFinal[j + k][x] = a / 256f;
                    }
                }

            }

            camera = GetComponent<Camera>();
            camera.depthTextureMode = DepthTextureMode.None;
            
            // Camera targets used only through OnPreCull, one at 1248x702 and one at half that
            // size.
            camRenderTexture1 = new RenderTexture(1248, 702, 
                0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            camRenderTexture2 = new RenderTexture(624, 351, 
                0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);

            
            // The first and last pass outputs use point filtering, so later sampling from them
            // takes nearest texels instead of blending neighbours.
            texA550x400 = new RenderTexture(550, 400, 0, RenderTextureFormat.ARGB32);
            texA550x400.filterMode = FilterMode.Point;
            texB1248x702 = new RenderTexture(1248, 702, 
                0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            texC1248x702 = new RenderTexture(1248, 702, 0);
            texD416x234 = new RenderTexture(416, 234, 0);
            texD416x234.filterMode = FilterMode.Point;

            sfbFilter = new Material (Shader.Find ("SFB/CC01GrainCRTBrown"));
            sfbFilter.SetTexture("_GrainTex", grain);
            sfbFilter.SetTexture("_CRTTex", crt);
            sfbFilter.SetVector("_texScales", new Vector4(1,1,0,0));
            
            psxPostProcessingMat = new Material (Shader.Find ("SFB/CC02RedDitherPoster"));
            psxPostProcessingMat.SetVectorArray ("lut", LUTFinal);

            crtBlurMaterial = new Material(Shader.Find("SFB/CC03BlurChromatic"));
            crtPostProMaterial = new Material(Shader.Find("SFB/CC04NoiseColourVignette"));
            crtBlurAlphaMaterial = new Material(Shader.Find("SFB/CC03BlurChromaticAlpha"));
            crtPostProAlphaMaterial = new Material(Shader.Find("SFB/CC04NoiseColourVignetteAlpha"));
            
            UpdateColorMatrices ();
            // The blur output is also bound as _BlurTex, so the last pass reads it both as its
            // source and through this texture.
            crtPostProMaterial.SetTexture("_BlurTex", texC1248x702);
            crtPostProMaterial.SetTexture("_NoiseTex", noise);
            crtPostProMaterial.SetMatrix("colorMat", crtColorMat);
            crtPostProMaterial.SetFloat("baseAlpha", 0.0f);
            crtPostProAlphaMaterial.SetTexture("_BlurTex", texC1248x702);
            crtPostProAlphaMaterial.SetMatrix("colorMat", crtColorMat);
            crtPostProAlphaMaterial.SetFloat("baseAlpha", 0.0f);

            // These globals are set only here, so changing isSwitch or isNewSwitch later has no
            // effect until Awake runs again.
            Shader.SetGlobalFloat("_switch", isSwitch ? 1.0f : 0.0f);
            Shader.SetGlobalFloat("_newSwitch", isNewSwitch ? 1.0f : 0.0f);
        }

        /// <summary>
        /// The render textures made in Awake are released with the component.
        /// </summary>
        void OnDestroy() {
            camRenderTexture1.Release();
            camRenderTexture2.Release();
            texA550x400.Release();
            texB1248x702.Release();
            texC1248x702.Release();
            texD416x234.Release();
        }
        
        void OnPreCull(){
            // S1248x702 and S624x351 send the camera into the matching texture; the other sizes
            // leave targetTexture as it is.
            switch (camTargetSize) {
            case CamTargetSize.S1248x702:
                camera.targetTexture = camRenderTexture1;
                break;
            case CamTargetSize.S624x351:
                camera.targetTexture = camRenderTexture2;
                break;
            case CamTargetSize.S416x234:
            case CamTargetSize.S550x400:
            case CamTargetSize.S1x1:
                break;
            }
        }

        void OnPostRender() {
            // Clearing the target after each render undoes the OnPreCull redirection every frame.
            camera.targetTexture = null;

            switch (camTargetSize) {
            case CamTargetSize.S1248x702:
                break;
            case CamTargetSize.S624x351:
                break;
            case CamTargetSize.S416x234:
            case CamTargetSize.S550x400:
            case CamTargetSize.S1x1:
                break;
            }
        }

        // Called by the camera to apply the image effect
        void OnRenderImage (RenderTexture src, RenderTexture dst) {
            if (sourcePoint && src != null) {
                // With sourcePoint set, the first pass samples the camera image at nearest texels
                // while reducing it to 550x400.
                src.filterMode = FilterMode.Point;
            }

            // Each pass reads the previous pass's output, so the order is fixed. A disabled pass
            // still copies its input, so the next pass finds current data.
            SFBFilter(src, texA550x400);
            PSXFilter(texA550x400, texB1248x702);
            CRTBlurFilter (texB1248x702, texC1248x702);
            CRTPostFilter (texC1248x702, texD416x234);
            Graphics.Blit (texD416x234, dst);
        }
        
        private void SFBFilter(Texture src, RenderTexture dst) {
            if (enableSFBFilter == true) {
                Graphics.Blit(src, dst, sfbFilter);
            } else {
                Graphics.Blit (src, dst);
            }
        }
        
        private void PSXFilter (Texture src, RenderTexture dst) {
            if (enablePSXFilter == true) {
                Graphics.Blit (src, dst, psxPostProcessingMat);
            } else {
                Graphics.Blit (src, dst);
            }
        }

        private void CRTBlurFilter (Texture src, RenderTexture dst) {
            if (enableCRTBlurFilter == true) {
                if (alpha == true) {
                    Graphics.Blit (src, dst, crtBlurAlphaMaterial);
                } else {
                    Graphics.Blit (src, dst, crtBlurMaterial);
                }
            } else {
                Graphics.Blit (src, dst);
            }
        }

        private void CRTPostFilter (Texture src, RenderTexture dst) {
            if (enableCRTPostFilter == true) {
                if (alpha == true) {
                    Graphics.Blit(src, dst, crtPostProAlphaMaterial);
                } else {
                    Graphics.Blit(src, dst, crtPostProMaterial);
                }
            } else {
                Graphics.Blit (src, dst);
            }
        }
        
        /// <summary>
        /// crtColorMat is brightness × contrast × saturation. Applied to a column vector (r, g, b,
        /// 1), saturation acts first and leaves greys unchanged because its three weights sum to 1.
        /// Contrast then scales by 1.1 and adds 0.4, and brightness subtracts 0.5. A grey of 0.5
        /// therefore ends at 1.1 × 0.5 + 0.4 − 0.5 = 0.45.
        /// </summary>
        protected void UpdateColorMatrices() {
            float c11 = 1.1f;
            crtBrightnessMat.SetColumn(0, new Vector4(1f, 0f, 0f, 0f)); // r - brightness
            crtBrightnessMat.SetColumn(1, new Vector4(0f, 1f, 0f, 0f)); // g
            crtBrightnessMat.SetColumn(2, new Vector4(0f, 0f, 1f, 0f)); // b
            crtBrightnessMat.SetColumn(3, new Vector4(-0.5f, -0.5f, -0.5f, 1f)); // a

            crtContrastMat.SetColumn(0, new Vector4(c11, 0f, 0f, 0f)); // r - contrast
            crtContrastMat.SetColumn(1, new Vector4(0f, c11, 0f, 0f)); // g
            crtContrastMat.SetColumn(2, new Vector4(0f, 0f, c11, 0f)); // b
            crtContrastMat.SetColumn(3, new Vector4(0.4f, 0.4f, 0.4f, 1f)); // a
            
            float redScale = 0.3086f;
            float greenScale = 0.6094f;
            float blueScale = 0.0820f;
            Vector3 redMask = new Vector3(redScale, redScale, redScale);
            Vector3 greenMask = new Vector3(greenScale, greenScale, greenScale);
            Vector3 blueMask = new Vector3(blueScale, blueScale, blueScale);
            // With c11 = 1.1, cs1 is −0.1. Red input thus adds 1.1 − 0.03086 = 1.06914 to red and
            // −0.03086 to green and to blue, and green and blue follow the same pattern with their
            // own weights.
            float cs1 = 1 - c11;
            Vector4 r1 = new Vector4(redMask.x * cs1 + c11, redMask.y * cs1, redMask.z * cs1, 0);
            Vector4 g1 = new Vector4(greenMask.x * cs1, greenMask.y * cs1 + c11, greenMask.z * cs1, 0);
            Vector4 b1 = new Vector4(blueMask.x * cs1, blueMask.y * cs1, blueMask.z * cs1 + c11, 0);

            crtSaturationMat.SetColumn(0, r1);
            crtSaturationMat.SetColumn(1, g1);
            crtSaturationMat.SetColumn(2, b1);
            crtSaturationMat.SetColumn(3, new Vector4(0f, 0f, 0f, 1f));

            crtColorMat = crtBrightnessMat * crtContrastMat * crtSaturationMat;
        }
    }
}
