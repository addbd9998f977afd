namespace com.dravevik.crowcountry {
    /// <summary>
    /// The action a UIButtonIcon shows. UIButtonIcon.oldFunctions maps entry i to value i, so the
    /// order must not change.
    /// </summary>
    public enum UIButtonFunction {
        FACE_CONFIRM,
        FACE_CANCEL,
        FACE_LEFT,
        FACE_UP,
        MOVE_DPAD,
        MOVE_ANALOG,
        ROTATE_CAM,
        INVENTORY,
        WEAPON,
        PAUSE,
        RUN_FACE,
        RUN_SHOULDER,
        COMBAT_RELOAD,
        COMBAT_SHOOT,
        COMBAT_TOGGLE,
        COMBAT_RAISE_WEAPON,
        DPAD_UP,
        DPAD_DOWN,
        DPAD_LEFT,
        DPAD_RIGHT,
        MAP
    }
}
