// Stand-in for PlayMaker's FsmState (HutongGames.PlayMaker), written for this project's scripts.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    /// <summary>A state of an FSM: its actions in order and a transition per event name.</summary>
    public class FsmState
    {
        private readonly Dictionary<string, string> _transitions = new Dictionary<string, string>();

        internal bool finishedSent;

        internal FsmState(string name)
        {
            Name = name;
            Actions = new List<FsmStateAction>();
        }

        public string Name { get; set; }

        public List<FsmStateAction> Actions { get; private set; }

        // stand-in only: PlayMaker draws transitions in its editor. On fsmEvent the FSM goes to toState.
        public FsmState AddTransition(FsmEvent fsmEvent, string toState)
        {
            return AddTransition(fsmEvent.Name, toState);
        }

        // stand-in only: as above, by event name.
        public FsmState AddTransition(string eventName, string toState)
        {
            _transitions[eventName] = toState;
            return this;
        }

        internal string GetTransition(string eventName)
        {
            string toState;
            return _transitions.TryGetValue(eventName, out toState) ? toState : null;
        }
    }
}
