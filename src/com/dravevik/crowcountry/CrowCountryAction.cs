namespace com.dravevik.crowcountry
{
    /// <summary>
    /// A game action a key binding can stand for. NONE is what an unlisted key maps to.
    /// </summary>
    public enum CrowCountryAction
    {
        NONE,
        CONFIRM,
        CANCEL,
        MENU_3,
        MENU_4,
        MOVE_UP,
        MOVE_DOWN,
        MOVE_LEFT,
        MOVE_RIGHT,
        CAM_LEFT,
        CAM_RIGHT,
        AIM,
        TORCH,
        INVENTORY,
        MAP,
        RUN,
        QUICK_TURN,
        COMBAT_SHOOT,
        COMBAT_RELOAD,
        COMBAT_GRENADE,
        COMBAT_MELEE,
        COMBAT_WEAPON,
        PAUSE,
        FULLSCREEN
    }
}
