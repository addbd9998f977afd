/*
 * Turns a list of animation scripts on or off when the object wakes. SetToPlatform reads only
 * onWin, so the other platform flags do not affect the result here. Turning animation on enables
 * each script. It also clears the mesh-combine tags on every MeshRenderer under that script.
 */
namespace com.dravevik.crowcountry
{
    using System.Collections.Generic;
    using DG.Tweening;
    using HutongGames.PlayMaker;
    using HutongGames.PlayMaker.Actions;
    using UnityEngine;
    using Rewired;

    public class PlatformSpecificAnimation : MonoBehaviour
    {
        public bool onWin = true;
        public bool onPS4 = false;
        public bool onPS5 = true;
        public bool onNS = false;
        public bool onXBS = true;

        void Awake()
        {
            this.SetToPlatform();
        }

        public void SetToPlatform()
        {
            if (this.onWin)
            {
                this.TurnAnimationOn();
            }
            else
            {
                this.TurnAnimationOff();
            }
        }

        public void TurnAnimationOn()
        {
            for (int i = 0; i < this.animationScripts.Count; i++)
            {
                this.animationScripts[i].enabled = true;
                // The true argument includes renderers on inactive children.
                MeshRenderer[] r = animationScripts[i].GetComponentsInChildren<MeshRenderer>(true);
                foreach (MeshRenderer m in r)
                {
                    if (m.CompareTag("MeshCombine") || m.CompareTag("MeshCombineRuntime") || m.CompareTag("MeshCombineEnemy"))
                    {
                        // Once untagged, anything that gathers renderers by these three tags no
                        // longer picks these up.
                        m.tag = "Untagged";
                    }
                }
            }
        }

        public void TurnAnimationOff()
        {
            for (int i = 0; i < this.animationScripts.Count; i++)
            {
                // Turning off only disables the scripts and does not restore the tags cleared by
                // TurnAnimationOn.
                this.animationScripts[i].enabled = false;
            }
        }

        /// <summary>
        /// Must be assigned; a null list throws in both loops.
        /// </summary>
        public List<MonoBehaviour> animationScripts;
    }
}
