/*
 * Drives a TextMeshProTyper on this object's TMP_Text, feeding it the seconds since the reveal
 * began until it reports completion.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.dravevik.general.text {
    public class TextMeshProTyperScript : MonoBehaviour {
        public float frameRate = 60;

        public float revealRate = 50;
        public float alphaRate = 25;

        public bool isRandomOrder = false;

        public bool resetOnEnable = false;

        protected TMPro.TMP_Text _text;

        protected TextMeshProTyper _typer;

        private float _time;

        private void Start() {
            this._text = this.GetComponent<TMP_Text>();
            this._typer = new TextMeshProTyper(this.isRandomOrder);
            this._typer.revealRate = this.revealRate;
            this._typer.alphaRate = this.alphaRate;
            // Always prepares 300 slots whatever the text length, so with revealRate 50 the last
            // slot begins at 299 / 50 ≈ 6 s and completion follows after the 25/60 s fade.
            this._typer.Reset(this._text, 300);
        }

        private void Update() {
            if (!this._typer.isComplete) {
                this._typer.Update(this._time, this._text);
                // Time advances after the call, so the first Update passes 0.
                this._time += Time.deltaTime;
            }
        }

        private void OnEnable() {
            if (this.resetOnEnable) {
                if (this._typer != null) {
                    this._typer.Reset(this._text, 300);
                    this._time = 0;
                }
            }
        }
    }
}
