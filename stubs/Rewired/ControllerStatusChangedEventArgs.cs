// Stand-in for Rewired's ControllerStatusChangedEventArgs (Rewired input system), written for this project's scripts.
namespace Rewired
{
    /// <summary>
    /// Sent with ReInput.ControllerConnectedEvent.
    /// </summary>
    public class ControllerStatusChangedEventArgs
    {
    }
}
