// Stand-in for Rewired's static ReInput class (Rewired input system), written for this project's scripts.
using System;
using System.Collections.Generic;

namespace Rewired
{
    /// <summary>
    /// The input manager: four players (ids 0..3) and the connected joysticks. Nothing is
    /// connected until the engine's part calls ConnectJoystick; a new joystick goes to player 0.
    /// </summary>
    public static class ReInput
    {
        private const int PlayerCount = 4;

        private static PlayerHelper _players;
        private static ControllerHelper _controllers;
        private static int _nextJoystickId;

        static ReInput()
        {
            Reset();
            UnityEngine.StandInEngine.Cleared += Reset;
        }

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;

        public static PlayerHelper players
        {
            get { return _players; }
        }

        public static ControllerHelper controllers
        {
            get { return _controllers; }
        }

        // stand-in only: plugs in a joystick with a new id, gives it to player 0 and raises ControllerConnectedEvent.
        public static Joystick ConnectJoystick(string name)
        {
            var joystick = new Joystick(_nextJoystickId++, name);
            _controllers.joysticks.Add(joystick);
            _players.GetPlayer(0).controllers.Add(joystick);
            ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs());
            return joystick;
        }

        private static void Reset()
        {
            _players = new PlayerHelper();
            _controllers = new ControllerHelper();
            _nextJoystickId = 0;
            ControllerConnectedEvent = null;
        }

        /// <summary>
        /// The players, made on first use.
        /// </summary>
        public sealed class PlayerHelper
        {
            private readonly Player[] _players = new Player[PlayerCount];

            internal PlayerHelper()
            {
            }

            /// <summary>
            /// The player with this id, or null when there is no such player.
            /// </summary>
            public Player GetPlayer(int playerId)
            {
                if (playerId < 0 || playerId >= PlayerCount)
                {
                    return null;
                }
                if (_players[playerId] == null)
                {
                    _players[playerId] = new Player();
                }
                return _players[playerId];
            }
        }

        /// <summary>
        /// The connected controllers.
        /// </summary>
        public sealed class ControllerHelper
        {
            internal readonly List<Joystick> joysticks = new List<Joystick>();

            internal ControllerHelper()
            {
            }

            public int joystickCount
            {
                get { return joysticks.Count; }
            }

            public IList<Joystick> Joysticks
            {
                get { return joysticks.AsReadOnly(); }
            }

            /// <summary>
            /// The connected controller of this type and id, or null when there is none. Only
            /// joysticks are connected here.
            /// </summary>
            public Controller GetController(ControllerType controllerType, int controllerId)
            {
                if (controllerType != ControllerType.Joystick)
                {
                    return null;
                }
                return joysticks.Find(j => j.id == controllerId);
            }
        }
    }
}
