// Stand-in for Rewired's ControllerType enum (Rewired input system), written for this project's scripts.
namespace Rewired
{
    public enum ControllerType
    {
        Joystick
    }
}
