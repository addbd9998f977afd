/*
 * Decides whether the active controller is a PlayStation pad and sends one of two events to pick
 * the next state. Steam Input is asked first, and only while the Steam client is valid. Rewired
 * joystick names are checked only if Steam did not report a PlayStation type. The action never
 * calls Finish, so leaving the state depends on the event it sends.
 */
namespace Code.com.dravevik.crowcountry
{
    using Steamworks;
    using HutongGames.PlayMaker;
    using Rewired;
    using System;
    using System.Linq;
    using UnityEngine;

    public class PMControllerType : FsmStateAction
    {
        [HutongGames.PlayMaker.Tooltip("Event to send if controller is PlayStation")]
        public FsmEvent isPlayStation;

        [HutongGames.PlayMaker.Tooltip("Event to send if controller is not PlayStation")]
        public FsmEvent isOther;


        public override void OnEnter()
        {
            bool isPlaystation = false;

            if (SteamClient.IsValid)
            {
                // Refreshes Steam Input before Controllers is read, so the list reflects the pads
                // connected now.
                SteamInput.RunFrame();
                if (SteamInput.Controllers.Any())
                {
                    // Only the first controller Steam reports is checked, so a PlayStation pad
                    // listed later goes unnoticed.
                    Steamworks.Controller controller = SteamInput.Controllers.First();
                    if(!isPlaystation && controller.InputType == Steamworks.InputType.PS3Controller)
                    {
                        isPlaystation = true;
                    }
                    if (!isPlaystation && controller.InputType == Steamworks.InputType.PS4Controller)
                    {
                        isPlaystation = true;
                    }
                    if (!isPlaystation && controller.InputType == Steamworks.InputType.PS5Controller)
                    {
                        isPlaystation = true;
                    }

                }

            }

            // Runs when Steam is unavailable, reports no controllers or reports a non-PlayStation
            // type.
            if (!isPlaystation && ReInput.controllers.joystickCount > 0)
            {

                Rewired.Controller controller = ReInput.controllers.GetController(Rewired.ControllerType.Joystick, 0);
                string name = null;
                if(controller != null)
                {
                    name = controller.name;
                }
                // If joystick 0 is missing or has an empty name, joystick 1 is tried instead.
                if (string.IsNullOrEmpty(name))
                {
                    controller = ReInput.controllers.GetController(Rewired.ControllerType.Joystick, 1);

                    if (controller != null)
                    {
                        name = controller.name;
                    }
                }

                if (!string.IsNullOrEmpty(name))
                {
                    // Lower-casing makes the match case-insensitive, so a name such as "Sony
                    // Wireless Controller" becomes "sony wireless controller" and matches "sony".
                    name = name.ToLower();
                    if (name.Contains("sony"))
                    {
                        isPlaystation = true;
                    }
                    if (name.Contains("dualshock"))
                    {
                        isPlaystation = true;
                    }
                    if (name.Contains("dualsense"))
                    {
                        isPlaystation = true;
                    }
                }


            }


            // With no controller at all, isPlaystation stays false and isOther is sent.
            this.Fsm.Event(isPlaystation ? isPlayStation : isOther);
        }
    }
}
