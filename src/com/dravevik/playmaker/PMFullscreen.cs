/*
 * PlayMaker action that switches the window between borderless fullscreen and windowed, then
 * resizes it to a 16:9 size after a deferred wait. OnEnter sets the mode, locks this action and
 * chains UpdateResolution and then the unlock onto a promise. It calls Finish straight away in
 * every case, so the state moves on before the resize happens. While the action is locked, further
 * entries do nothing. A static flag shared by every instance records that a resize has run; until
 * it is set, the mode is written even when it is already current.
 */
using com.dravevik.general.promises;
using com.dravevik.general.resolution;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using UnityEngine;
using Resolution = com.dravevik.general.resolution.Resolution;

namespace com.dravevik.playmaker
{
    [ActionCategory(ActionCategory.AudioVideo)]
    public class PMFullscreen : FsmStateAction
    {
        /// <summary>
        /// The wanted mode: true means FullScreenWindow, false means Windowed.
        /// </summary>
        public FsmBool fullscreen;

        /// <summary>
        /// Per-instance guard that stays set while a resize is pending; only the promise chain
        /// clears it.
        /// </summary>
        private bool _locked = false;
        /// <summary>
        /// Static, so one finished resize by any instance ends the forced first set for all
        /// instances.
        /// </summary>
        private static bool _hasDoneFirstSet;

        //============================================================================================        
        // Public Methods
        //============================================================================================

        /// <summary>
        /// Used to update the full screen size
        /// </summary>
        public override void OnEnter()
        {
            Debug.Log("Change fullscreen");
            if(_locked)
            {
                Finish();
                return;
            }

            bool changeMade = false;
            if(fullscreen.Value)
            {
                // Before the first resize the mode is written even when unchanged, so the first
                // entry always schedules a resize.
                if(Screen.fullScreenMode != FullScreenMode.FullScreenWindow || !_hasDoneFirstSet)
                {
                    Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
                    changeMade = true;
                }
            }
            else
            {
                if(Screen.fullScreenMode != FullScreenMode.Windowed || !_hasDoneFirstSet)
                {
                    Screen.fullScreenMode = FullScreenMode.Windowed;
                    changeMade = true;
                }
            }

            if(changeMade)
            {
                _locked = true;
                // UpdateResolution reads Screen.fullScreenMode to choose its branch, so it runs
                // after the wait rather than here.
                StaticCoroutinableObject.WaitForEndOfFrameAsPromise(6)
                .ThenDo((Object o) =>
                {
                    UpdateResolution();
                })
                .ThenDo((Object o) =>
                {
                    // Unlocks only after the resize step; until this runs, every entry just
                    // finishes.
                    _locked = false;
                });
            }

            Finish();
        }

        protected void SetResolution(int w, int h, FullScreenMode fullscreenMode)
        {
            Screen.SetResolution(w, h, fullscreenMode);
        }

        protected void UpdateResolution()
        {
            // Set before any branch runs, so even a mode that matches neither branch counts as the
            // first set.
            _hasDoneFirstSet = true;
            if(Screen.fullScreenMode == FullScreenMode.FullScreenWindow)
            {
                // Uses the last 16:9 entry returned. When the game's current size already matches
                // it, nothing is changed.
                List<Resolution> resolutions = ResolutionManager.GetResolutions(2160, 400, new List<AspectRatio>() { AspectRatio._16X9 });
                int w = Screen.currentResolution.width;
                int h = Screen.currentResolution.height;
                if(resolutions.Count > 0)
                {
                    Resolution r = resolutions[resolutions.Count - 1];
                    if(Screen.width != r.w || Screen.height != r.h)
                    {
                        SetResolution(r.w, r.h, FullScreenMode.FullScreenWindow);
                    }
                }
                else
                {
                    // Fallback when no 16:9 entry comes back: fit 16:9 inside the current
                    // resolution. For example, 2560x1080 gives a widthForHeight of 1920, which
                    // fits, so the result is 1920x1080.
                    int widthForHeight = Mathf.FloorToInt(h * 16.0f / 9.0f);
                    if(widthForHeight > w)
                    {
                        int fW = w;
                        // The screen is too narrow for its height, so the width is kept and the
                        // height derived. For example, 1920x1200 gives floor(2133.3) = 2133 >
                        // 1920, so the result is 1920x1080.
                        int fH = Mathf.FloorToInt(w * 9.0f / 16.0f);
                        // fW equals w here, so this only fires when h differs from fH.
                        if(w != fW || h != fH)
                        {
                            SetResolution(fW, fH, FullScreenMode.FullScreenWindow);
                        }
                    }
                    else
                    {
                        int fW = widthForHeight;
                        int fH = h;
                        if(w != fW || h != fH)
                        {
                            SetResolution(fW, fH, FullScreenMode.FullScreenWindow);
                        }
                    }
                }
            }
            else if(Screen.fullScreenMode == FullScreenMode.Windowed)
            {
                int curW = Screen.width;
                int curH = Screen.height;
                // The windowed bounds are 100 pixels smaller than the display's current resolution
                // on each axis.
                int maxW = Screen.currentResolution.width-100;
                int maxH = Screen.currentResolution.height-100;

                // The same 16:9 query as the fullscreen branch, with maxH in place of 2160; the
                // last entry returned is used.
                List<Resolution> resolutions = ResolutionManager.GetResolutions(maxH, 400, new List<AspectRatio>() { AspectRatio._16X9 });
                if(resolutions.Count > 0)
                {
                    Resolution r = resolutions[resolutions.Count - 1];
                    if(curW != r.w || curH != r.h)
                    {
                        SetResolution(r.w, r.h, FullScreenMode.Windowed);
                    }
                }
                else
                {
                    // Fallback fit within the reduced bounds. For example, a 1920x1080 display
                    // gives bounds of 1820x980 and a widthForHeight of floor(1742.2) = 1742, so
                    // the window becomes 1742x980.
                    int widthForHeight = Mathf.FloorToInt(maxH * 16.0f / 9.0f);
                    if(widthForHeight > maxW)
                    {
                        int fW = maxW;
                        int fH = Mathf.FloorToInt(maxW * 9.0f / 16.0f);
                        if(curW != fW ||  curH != fH)
                        {
                            SetResolution(fW, fH, FullScreenMode.Windowed);
                        }
                    }
                    else
                    {
                        int fW = widthForHeight;
                        int fH = maxH;
                        if(curW != fW || curH != fH)
                        {
                            SetResolution(fW, fH, FullScreenMode.Windowed);
                        }
                    }
                }
            }
        }
    }
}
