/*
 * Reveals a TextMesh Pro text character by character, fading each one in. Reset sizes the
 * per-character arrays, fixes the reveal order (sequential or shuffled) and computes each slot's
 * start time. Update then takes elapsed seconds each frame and pushes per-character alphas to the
 * text. An optional speed map warps elapsed time piecewise. SetRevealSpeedMap must follow Reset
 * because it sizes its table from the count Reset stored.
 */
using System;
using System.Collections.Generic;
using com.dravevik.general.utils;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.dravevik.general.text
{
    public class TextMeshProTyper {
        /// <summary>
        /// Slots begun per second of warped time; with 15 and no speed map, slot 3 starts at 0.2 s.
        /// </summary>
        public float revealRate = 15;
        /// <summary>
        /// Fade length in sixtieths of a second: 5 gives about 0.083 s.
        /// </summary>
        public float alphaRate = 5;

        private bool _isRandomOrder;

        private float[] _alphas;
        
        /// <summary>
        /// Slot i reveals character _charMap[i].
        /// </summary>
        private List<int> _charMap;
        
        private TimeRevealSpeed[] _revealSpeedMap;

        private float[] _startTimeMap;

        private int _currentCharacter;
        private int _characterCount;

        /// <summary>
        /// Non-space character count when a text is given, else the slot count.
        /// </summary>
        private int _textCount;
        private bool _isComplete;

        public bool isComplete {
            get {
                return this._isComplete;
            }
        }

        private bool _startedNewCharacterThisFrame;

        public bool startedNewCharacterThisFrame {
            get {
                return this._startedNewCharacterThisFrame;
            }
        }

        public TextMeshProTyper(bool randomOrder = false) {
            this._isRandomOrder = randomOrder;
        }

        public void SetRevealSpeedMap(TimeRevealSpeed[] revealSpeedMap) {
            this._revealSpeedMap = revealSpeedMap;
            this._startTimeMap = new float[this._characterCount];
            if (this._revealSpeedMap == null || this._revealSpeedMap.Length == 0) {
                for (int i = 0; i < this._characterCount; i++) {
                    this._startTimeMap[i] = i / this.revealRate;
                }
            } else {
                float t = 0;
                for (int i = 0; i < this._characterCount; i++) {
                    float timeToReach = i / this.revealRate;
                    // Searches real time in 1/6000 s steps until warped time reaches the slot's
                    // threshold, giving up at 30 s, for example under speed 0. t carries over
                    // between slots. Example: with one entry {time 1, speed 0.5} and revealRate
                    // 15, slot 30 needs warped time 2, found near t = 3.
                    for (float transformedTime = this.TransformTime(t); transformedTime < timeToReach && t < 30; t += (float)1 / 60 / 100, transformedTime = this.TransformTime(t)) {
                        
                    }
                    this._startTimeMap[i] = t;
                }
            }
        }

        public void Reset(TMP_Text text, int count) {
            this._characterCount = count;
            this._textCount = this._characterCount;
            this._alphas = new float[this._characterCount];
            this._charMap = new List<int>(this._characterCount);
            for (int i = 0; i < this._characterCount; i++) {
                this._alphas[i] = 0;
                this._charMap.Add(i);
            }
            if (this._isRandomOrder) {
                List<int> newList = new List<int>(this._characterCount);
                for (int i = 0; i < this._characterCount; i++) {
                    // Drawing without replacement yields a random permutation of 0..count-1.
                    int n = UnityEngine.Random.Range(0, this._charMap.Count);
                    newList.Add(this._charMap[n]);
                    this._charMap.RemoveAt(n);
                }
                this._charMap = newList;
            }
            this._currentCharacter = 0;
            this._isComplete = false;
            if (text != null) {
                text.alpha = 0;
                this._textCount = text.text.Replace(" ", "").Length;
            }
            // Builds the default start times i / revealRate, clearing any earlier speed map.
            this.SetRevealSpeedMap(null);
        }

        public void Update(float time, TMPro.TMP_Text text) {
            if (text == null || text.IsDestroyed()) {
                return;
            }
            int wantNumberOfCharacters = Mathf.FloorToInt(this.TransformTime(time) * this.revealRate);
            if (wantNumberOfCharacters > this._characterCount) {
                wantNumberOfCharacters = this._characterCount;
            }
            // Set when the begun count changed and is still below _textCount, and forced on at
            // time 0.
            this._startedNewCharacterThisFrame = wantNumberOfCharacters != this._currentCharacter && wantNumberOfCharacters < this._textCount;
            this._currentCharacter = wantNumberOfCharacters;
            if (time == 0) {
                this._startedNewCharacterThisFrame = true;
            }

            bool anyBeforeMax = false;

            for (int i = 0; i < this._characterCount; i++) {
                if (i < this._charMap.Count) {
                    int charMapNumber = this._charMap[i];
                    if (charMapNumber < this._alphas.Length) {
                        // Begun slots fade with time since their start, capped at 1; later ones
                        // stay at 0. Alphas are indexed by character, not by slot.
                        if (i <= this._currentCharacter) {
                            float startTime = this._startTimeMap[i];

                            float newAlpha = (time - startTime) / (this.alphaRate / 60);
                            if (newAlpha > 1) {
                                newAlpha = 1;
                            }
                            if (this._alphas[charMapNumber] != newAlpha) {
                                anyBeforeMax = true;
                            }
                            this._alphas[charMapNumber] = newAlpha;
                        } else {
                            this._alphas[charMapNumber] = 0;
                        }
                    }
                }
            }
            text.SetCharacterAlphas(this._alphas);

            // Finishes once the last slot has begun and a whole frame saw no alpha change, then
            // makes the whole text opaque.
            if (!this._isComplete && this._currentCharacter >= this._characterCount - 1 && !anyBeforeMax) {
                text.alpha = 1;
                this._isComplete = true;
            }
        }

        private float TransformTime(float inputTime) {
            if (this._revealSpeedMap == null || this._revealSpeedMap.Length == 0) {
                return inputTime;
            } else {
                float currentSpeed = 1;
                float transformedTime = 0;
                float startTime = 0;
                // Entries must be sorted by time: each entry passed adds the previous speed times
                // its interval, then switches speed. Example: {time 1, speed 0.5} with input 3
                // gives 1 + 0.5·2 = 2.
                for (int i = 0; i < this._revealSpeedMap.Length; i++) {
                    TimeRevealSpeed rs = this._revealSpeedMap[i];
                    if (inputTime > rs.time) {
                        transformedTime += currentSpeed * (rs.time - startTime);
                        startTime = rs.time;
                        currentSpeed = rs.speed;
                    }
                }
                transformedTime += currentSpeed * (inputTime - startTime);
                return transformedTime;
            }
        }
    }
}
