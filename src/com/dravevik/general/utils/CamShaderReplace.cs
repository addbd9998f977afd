/*
 * On Start, when doOnStart is set, gives this object's Camera a replacement shader, matching
 * subshaders by their RenderType tag. A Camera must be on the same object.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    public class CamShaderReplace : MonoBehaviour {
    	public bool doOnStart = true;
        public Shader shader;

        void Replace() {
            GetComponent<Camera>().SetReplacementShader(shader, "RenderType");
        }
        void Start() {
            if(doOnStart) Replace();
        }
    }
}
