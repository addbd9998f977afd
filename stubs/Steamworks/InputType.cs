// Stand-in for Facepunch.Steamworks' InputType enum (Steamworks), written for this project's scripts.
namespace Steamworks
{
    public enum InputType
    {
        Unknown,
        XBoxOneController,
        PS4Controller,
        PS3Controller,
        PS5Controller
    }
}
