/*
 * Places the player character by passing the start object's transform and two y rotations to
 * MaraLoader.SetPosition, then finishes at once. When no start object is set, ErrorCheck fills all
 * three fields from sibling actions in the same state. The start object comes from a GetPosition
 * action's target. The first and second SetRotation actions supply the character and camera
 * angles.
 */
namespace Code.com.dravevik.crowcountry
{
    using HutongGames.PlayMaker;
    using UnityEngine;

    [ActionCategory(ActionCategory.Controller)]
    public class PMActivateMara : FsmStateAction
    {
        public FsmGameObject startPoint;
        public FsmFloat rotationCharacter;
        public FsmFloat rotationCamera;


        public override void OnEnter()
        {
            MaraLoader.SetPosition(startPoint.Value.transform, rotationCharacter.Value, rotationCamera.Value);
            this.Finish();
        }

        public override string ErrorCheck()
        {
            if (startPoint.Value == null)
            {
                // Counts SetRotation actions in state order, so the first one found sets the
                // character angle and the second sets the camera angle.
                int index = 0;

                foreach (FsmStateAction action in this.State.Actions)
                {
                    if (action is HutongGames.PlayMaker.Actions.GetPosition)
                    {
                        HutongGames.PlayMaker.Actions.GetPosition t = action as HutongGames.PlayMaker.Actions.GetPosition;
                        // If the state has several GetPosition actions, the last one in the list
                        // wins.
                        startPoint.Value = t.gameObject.GameObject.Value;
                    }

                    if (action is HutongGames.PlayMaker.Actions.SetRotation)
                    {
                        HutongGames.PlayMaker.Actions.SetRotation t = action as HutongGames.PlayMaker.Actions.SetRotation;

                        // A third or later SetRotation still raises index but sets nothing.
                        if (index == 0)
                        {
                            rotationCharacter.Value = t.yAngle.Value;
                        }else if (index == 1)
                        {
                            rotationCamera.Value = t.yAngle.Value;
                        }

                        index++;
                    }
                }
            }


            return base.ErrorCheck();
        }
    }

}
