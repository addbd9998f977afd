// Stand-in for Rewired's ControllerStatusChangedEventArgs (Rewired input system), written for this project's scripts.
namespace Rewired
{
    /// <summary>
    /// Sent with ReInput.ControllerConnectedEvent and ControllerDisconnectedEvent.
    /// </summary>
    public class ControllerStatusChangedEventArgs
    {
        public ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType)
        {
            this.name = name;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
        }

        public string name { get; }

        public int controllerId { get; }

        public ControllerType controllerType { get; }
    }
}
