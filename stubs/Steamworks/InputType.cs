// Stand-in for Facepunch.Steamworks' InputType enum (Steamworks), written for this project's scripts.
namespace Steamworks
{
    public enum InputType
    {
        Unknown,
        SteamController,
        XBox360Controller,
        XBoxOneController,
        GenericGamepad,
        PS4Controller,
        AppleMFiController,
        AndroidController,
        SwitchJoyConPair,
        SwitchJoyConSingle,
        SwitchProController,
        MobileTouch,
        PS3Controller,
        PS5Controller,
        SteamDeckController
    }
}
