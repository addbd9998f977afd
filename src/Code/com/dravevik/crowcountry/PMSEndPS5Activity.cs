/*
 * PlayMaker action that does no work and finishes as soon as its state is entered.
 */
namespace Code.com.dravevik.crowcountry
{
    using DG.Tweening;
    using HutongGames.PlayMaker;
    using Rewired;
    using UnityEngine;

    public class PMSEndPS5Activity : FsmStateAction
    {

        public override void OnEnter()
        {
            this.Finish();
        }
    }
}
