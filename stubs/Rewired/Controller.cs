// Stand-in for Rewired's Controller and Joystick classes (Rewired input system), written for this project's scripts.
namespace Rewired
{
    /// <summary>
    /// A connected input device. Its id is unique among the controllers of its type.
    /// </summary>
    public class Controller
    {
        internal Controller(int id, string name, ControllerType type)
        {
            this.id = id;
            this.name = name;
            this.type = type;
        }

        public int id { get; }

        public string name { get; }

        public ControllerType type { get; }
    }

    public class Joystick : Controller
    {
        internal Joystick(int id, string name)
            : base(id, name, ControllerType.Joystick)
        {
        }
    }
}
