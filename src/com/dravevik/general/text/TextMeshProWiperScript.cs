/*
 * Builds a TextMeshProWiper from inspector values and advances it each frame across a list of
 * texts, which defaults to every TMP_Text under this object. Time accumulates in the public time
 * field until the wiper reports completion. With showPreview set, inspector edits render the wipe
 * at the current time in the editor.
 */
using System.Collections.Generic;
using com.dravevik.general.utils;
using TMPro;
using UnityEngine;

namespace com.dravevik.general.text {
    public class TextMeshProWiperScript : MonoBehaviour {
        public float wipeSpeed = 2;
        public float alphaFadeWidth = 1;
        public List<TMPro.TMP_Text> texts;
        public Vector2 startPoint = new Vector2(-18, 0);
        public float angle = 0;

        public bool resetOnEnable;

        public float time;

        public bool showPreview = false;

        private TextMeshProWiper _wiper;

        private void Start() {
            this.Setup();
        }

        /// <summary>
        /// Resets the time and sets up a new wiper, so a wipe that has already finished plays
        /// again.
        /// </summary>
        private void OnEnable() {
            if (this.resetOnEnable) {
                this.time = 0;
                this.Setup();
            }
        }

        /// <summary>
        /// Each call makes a fresh wiper, so completion state is discarded; completeRadius is not
        /// copied and stays at the wiper's default.
        /// </summary>
        private void Setup() {
            this._wiper = new TextMeshProWiper();
            this._wiper.wipeSpeed = this.wipeSpeed;
            this._wiper.alphaFadeWidth = this.alphaFadeWidth;
            this._wiper.startPoint = this.startPoint;
            this._wiper.angle = this.angle;
            if (this.texts == null || this.texts.Count == 0) {
                // Only runs when no texts were assigned; inactive children are not included by
                // this call's default.
                this.texts = new List<TMP_Text>(this.GetComponentsInChildren<TMPro.TMP_Text>());
            }
        }

        private void Update() {
            if (!this._wiper.isComplete) {
                this._wiper.Render(this.time, this.texts);
                // Time advances after rendering, so the first frame renders at the stored time.
                this.time += Time.deltaTime;
            }
        }

        void OnValidate() {
            if (this.alphaFadeWidth < 0.0001f) {
                this.alphaFadeWidth = 0.0001f;
            }
            if (this.wipeSpeed < 0.01f) {
                this.wipeSpeed = 0.01f;
            }
            // Wraps angle into -180..180; 370 becomes 10 and -200 becomes 160.
            while (this.angle > 180) {
                this.angle -= 360;
            }
            while (this.angle < -180) {
                this.angle += 360;
            }
            if (this.showPreview) {
                if (this._wiper == null) {
                    this.Setup();
                }
                this._wiper.wipeSpeed = this.wipeSpeed;
                this._wiper.alphaFadeWidth = this.alphaFadeWidth;
                this._wiper.startPoint = this.startPoint;
                this._wiper.angle = this.angle;
                this._wiper.Render(this.time, this.texts);
            }
        }
    }
}
