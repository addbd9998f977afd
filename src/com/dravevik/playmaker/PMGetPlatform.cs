/*
 * PlayMaker action that writes a short platform tag into a string variable and finishes at once.
 * The macOS editor and player give "mac". The Windows editor and player, and every other platform,
 * give "win".
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
    [ActionCategory(ActionCategory.Application)]
    public class PMGetPlatform : FsmStateAction
    {
        [UIHint(UIHint.Variable)]
        public FsmString platformString;

        public override void OnEnter()
        {
            switch(Application.platform)
            {
                case RuntimePlatform.OSXEditor:
                    platformString.Value = "mac";
                    break;
                case RuntimePlatform.OSXPlayer:
                    platformString.Value = "mac";
                    break;

                case RuntimePlatform.WindowsPlayer:
                    platformString.Value = "win";
                    break;
                case RuntimePlatform.WindowsEditor:
                    platformString.Value = "win";
                    break;
                // Every platform not listed above falls back to "win".
                default:
                    platformString.Value = "win";
                    break;
            }
                
            Finish();
        }
    }
}
