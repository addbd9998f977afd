// Stand-in for Facepunch.Steamworks' SteamInput class (Steamworks), written for this project's scripts.
using System.Collections.Generic;

namespace Steamworks
{
    /// <summary>
    /// Steam Input: the controllers connected, seen while the client is started.
    /// </summary>
    public static class SteamInput
    {
        private static readonly List<Controller> _connected = new List<Controller>();

        static SteamInput()
        {
            UnityEngine.StandInEngine.Cleared += Reset;
        }

        public static IEnumerable<Controller> Controllers
        {
            get { return SteamClient.IsValid ? _connected.ToArray() : new Controller[0]; }
        }

        /// <summary>
        /// Polls the controllers. The connected list is always current here.
        /// </summary>
        public static void RunFrame()
        {
        }

        // stand-in only: connects a controller of this type; it is listed in Controllers.
        public static Controller ConnectController(InputType inputType)
        {
            var controller = new Controller(inputType);
            _connected.Add(controller);
            return controller;
        }

        private static void Reset()
        {
            _connected.Clear();
        }
    }
}
