/*
 * Records in a static flag whether the player last used a controller or the keyboard, rechecked
 * every frame.
 */
using UnityEngine;

public class KeyboardOrControllerCheck : MonoBehaviour
{
    /// <summary>
    /// Starts true, so keyboard is assumed until a player 0 button press arrives.
    /// </summary>
    public static bool isKeyboard = true;

    void Update()
    {
        if (Rewired.ReInput.players.GetPlayer(0).GetAnyButtonDown()
            || Rewired.ReInput.players.GetPlayer(0).GetAnyNegativeButtonDown())
        {
            // If both happen in one frame, the controller wins because this branch runs first.
            isKeyboard = false;
        }
        else if (Input.anyKeyDown && com.dravevik.crowcountry.CrowCountryKeyMap.currentMap.GetAnyKeyDown()) 
        {
            isKeyboard = true;
        }

    }

}
