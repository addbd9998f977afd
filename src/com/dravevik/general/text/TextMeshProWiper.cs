/*
 * Fades TextMesh Pro characters in behind a straight line sweeping across the scene: points behind
 * it get alpha rising with distance over alphaFadeWidth, and points ahead get 0. Render recomputes
 * the line for the given time and caches its terms in fields read by the per-position callbacks.
 */
using System.Collections.Generic;
using com.dravevik.general.transform;
using com.dravevik.general.utils;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.dravevik.general.text {
    public class TextMeshProWiper {
        public float wipeSpeed = 2;
        public float alphaFadeWidth = 1;
        public float angle = 0;
        public Vector2 startPoint = new Vector2(-18, 0);

        public float completeRadius = 30;
        
        private Vector2 _lineVector;
        private float _lineVectorMagnitude;
        private float _distCalcTopPart2;
        private Camera _mainCam;

        private bool _isComplete;

        public bool isComplete {
            get {
                return this._isComplete;
            }
        }

        public void Render(float time, TMPro.TMP_Text text) {
            List<TMPro.TMP_Text> texts = new List<TMP_Text>();
            texts.Add(text);
            this.Render(time, texts);
        }

        public void Render(float time, List<TMPro.TMP_Text> texts) {
            if (this.alphaFadeWidth < 0.0001f) {
                this.alphaFadeWidth = 0.0001f;
            }
            // The sweep direction is +x rotated by -angle about z.
            Vector2 lineDir = Quaternion.Euler(0, 0, -this.angle) * Vector3.right;
            // With defaults the line starts at x = -18 and moves 2 units per second, crossing x =
            // -8 at time 5.
            Vector2 lineStart = this.startPoint + lineDir * this.wipeSpeed * time;
            // The end point lies one unit along the perpendicular, so the line spans across the
            // sweep and has length 1.
            Vector2 lineEnd = lineStart + new Vector2(lineDir.y, -lineDir.x);
            
            this._lineVector = lineEnd - lineStart;
            this._lineVectorMagnitude = this._lineVector.magnitude;
            this._distCalcTopPart2 = lineEnd.x * lineStart.y - lineEnd.y * lineStart.x;
            // With defaults this holds after 24 s, when the anchor passes 30 units from the
            // origin.
            this._isComplete = lineStart.sqrMagnitude > this.completeRadius * this.completeRadius;

            this._mainCam = Camera.main;

            for (int i = 0; i < texts.Count; i++) {
                TMPro.TMP_Text t = texts[i];
                if (this._isComplete) {
                    t.alpha = 1;
                } else if (t is TextMeshProUGUI) {
                    t.SetCharacterAlphasFromPosition(this.ScreenPosToAlpha);
                } else {
                    t.SetCharacterAlphasFromPosition(this.WorldPosToAlpha);
                }
            }
        }

        private float WorldPosToAlpha(Vector3 pos) {
            return Mathf.Clamp(this.DistFromLine(pos, this._lineVector, this._lineVectorMagnitude, this._distCalcTopPart2) / this.alphaFadeWidth, 0f, 1f);
        }

        private float ScreenPosToAlpha(Vector3 pos) {
            return this.WorldPosToAlpha(this._mainCam.ScreenToWorldPoint(pos));
        }

        private float DistFromLine(Vector2 pos, Vector2 lineVector, float lineVectorMagnitude, float distCalcTopPart2) {
            float distCalcTopPart1 = lineVector.y * pos.x - lineVector.x * pos.y;
            // A negative sign means not yet swept and forces alpha 0. Example at angle 0 with the
            // line at x = -8: x = -8.5 gives 0.5, x = -7 gives 0.
            float distCalcTop = Mathf.Abs(distCalcTopPart1 + distCalcTopPart2);
            float distance = distCalcTop / lineVectorMagnitude;
            if (distCalcTopPart1 + distCalcTopPart2 < 0) {
                distance = -100000000;
            }
            return distance;
        }
    }
}
