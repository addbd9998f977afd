// Stand-in for PlayMaker's Fsm, the state machine a PlayMakerFSM runs (HutongGames.PlayMaker), written for this project's scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// A state machine: Start enters the start state (running the OnEnter of its actions in
    /// order); Event follows the active state's transition for that event (OnExit of the state's
    /// entered actions, then the target state is entered); when every action of the active state
    /// has finished, FINISHED is sent. Events without a transition are ignored.
    /// </summary>
    public class Fsm
    {
        /// <summary>
        /// The loop limit is fixed at 100 here, while PlayMaker's default is 1000 and each FSM can
        /// set its own.
        /// </summary>
        private const int MaxLoop = 100;

        private readonly List<FsmState> _states = new List<FsmState>();
        private FsmState[] _stateArray = new FsmState[0];
        private Dictionary<NamedVariable, object> _defaults;
        private bool _preprocessed;
        private int _depth;

        public Fsm()
        {
            Name = "FSM";
            Variables = new FsmVariables();
            RestartOnEnable = true;
        }

        public string Name { get; set; }

        public MonoBehaviour Owner { get; internal set; }

        public GameObject GameObject
        {
            get { return Owner != null ? Owner.gameObject : null; }
        }

        public FsmVariables Variables { get; set; }

        public FsmState[] States
        {
            get { return _stateArray; }
        }

        public string StartState { get; set; }

        public FsmState ActiveState { get; private set; }

        public string ActiveStateName
        {
            get { return ActiveState == null ? string.Empty : ActiveState.Name; }
        }

        public bool Finished { get; private set; }

        public bool HandleOnGUI { get; set; }

        public bool HandleLateUpdate { get; set; }

        public bool RestartOnEnable { get; set; }

        // stand-in only: PlayMaker builds states in its editor. Adds a state running these actions
        // in order and returns it; the first state added is the start state unless StartState is set.
        public FsmState AddState(string name, params FsmStateAction[] actions)
        {
            FsmState state = new FsmState(name);
            state.Actions.AddRange(actions);
            _states.Add(state);
            _stateArray = _states.ToArray();
            if (string.IsNullOrEmpty(StartState))
            {
                StartState = name;
            }
            foreach (FsmStateAction action in actions)
            {
                Link(action, state);
                if (_preprocessed)
                {
                    Preprocess(action);
                }
            }
            return state;
        }

        /// <summary>(Re)starts at the start state.</summary>
        public void Start()
        {
            Preprocess();
            if (ActiveState != null)
            {
                ExitState(ActiveState);
            }
            Finished = false;
            FsmState start = GetState(StartState) ?? (_states.Count > 0 ? _states[0] : null);
            if (start != null)
            {
                _depth++;
                try
                {
                    EnterState(start);
                }
                finally
                {
                    _depth--;
                }
            }
        }

        /// <summary>Leaves the active state; the FSM is finished until started again.</summary>
        public void Stop()
        {
            if (ActiveState != null)
            {
                ExitState(ActiveState);
            }
            Finished = true;
        }

        /// <summary>Links every action to this FSM and its state again.</summary>
        public void Reinitialize()
        {
            foreach (FsmState state in _states)
            {
                foreach (FsmStateAction action in state.Actions)
                {
                    Link(action, state);
                }
            }
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null)
            {
                Event(fsmEvent.Name);
            }
        }

        public void Event(string eventName)
        {
            FsmState from = ActiveState;
            if (from == null || Finished || string.IsNullOrEmpty(eventName))
            {
                return;
            }
            // Only the active state's own transitions are followed here; PlayMaker also follows
            // global transitions, which this stub lacks.
            string toState = from.GetTransition(eventName);
            if (toState == null)
            {
                return;
            }
            FsmState target = GetState(toState);
            if (target == null)
            {
                Debug.LogError("FSM " + Name + ": no state named " + toState);
                return;
            }
            if (_depth >= MaxLoop)
            {
                Debug.LogError("FSM " + Name + ": loop of more than " + MaxLoop + " transitions stopped at " + from.Name);
                return;
            }
            _depth++;
            try
            {
                ExitState(from);
                EnterState(target);
            }
            finally
            {
                _depth--;
            }
        }

        public void SaveDefaultVariableValues()
        {
            _defaults = new Dictionary<NamedVariable, object>();
            foreach (NamedVariable variable in Variables.GetAllNamedVariables())
            {
                _defaults[variable] = Copy(variable.RawValue);
            }
        }

        /// <summary>Puts back the values saved by SaveDefaultVariableValues.</summary>
        public void ResetVariableValues()
        {
            if (_defaults == null)
            {
                return;
            }
            foreach (KeyValuePair<NamedVariable, object> saved in _defaults)
            {
                saved.Key.RawValue = Copy(saved.Value);
            }
        }

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault != null && ownerDefault.OwnerOption == OwnerDefaultOption.SpecifyGameObject)
            {
                return ownerDefault.GameObject.Value;
            }
            return GameObject;
        }

        internal void Preprocess()
        {
            if (_preprocessed)
            {
                return;
            }
            _preprocessed = true;
            foreach (FsmState state in _states)
            {
                foreach (FsmStateAction action in state.Actions)
                {
                    Link(action, state);
                    Preprocess(action);
                }
            }
        }

        internal void Update()
        {
            Run(action => action.OnUpdate());
        }

        internal void LateUpdate()
        {
            Run(action => action.OnLateUpdate());
        }

        internal void OnGUI()
        {
            Run(action => action.OnGUI());
        }

        private void Run(Action<FsmStateAction> step)
        {
            FsmState state = ActiveState;
            if (state == null || Finished)
            {
                return;
            }
            List<FsmStateAction> actions = state.Actions;
            for (int i = 0; i < actions.Count; i++)
            {
                if (actions[i].Active)
                {
                    step(actions[i]);
                    if (ActiveState != state || Finished)
                    {
                        return;
                    }
                }
            }
            CheckFinished(state);
        }

        private void EnterState(FsmState state)
        {
            ActiveState = state;
            state.finishedSent = false;
            List<FsmStateAction> actions = state.Actions;
            foreach (FsmStateAction action in actions)
            {
                action.entered = false;
                action.Active = false;
                action.Finished = false;
            }
            for (int i = 0; i < actions.Count; i++)
            {
                FsmStateAction action = actions[i];
                if (!action.Enabled)
                {
                    continue;
                }
                Link(action, state);
                action.entered = true;
                action.Active = true;
                action.OnEnter();
                if (ActiveState != state || Finished)
                {
                    return;
                }
            }
            CheckFinished(state);
        }

        private void ExitState(FsmState state)
        {
            ActiveState = null;
            foreach (FsmStateAction action in state.Actions)
            {
                if (action.entered)
                {
                    action.entered = false;
                    action.Active = false;
                    action.OnExit();
                }
            }
        }

        private void CheckFinished(FsmState state)
        {
            if (state.finishedSent)
            {
                return;
            }
            foreach (FsmStateAction action in state.Actions)
            {
                if (action.Enabled && !action.Finished)
                {
                    return;
                }
            }
            state.finishedSent = true;
            Event(FsmEvent.Finished);
        }

        private FsmState GetState(string name)
        {
            return string.IsNullOrEmpty(name) ? null : _states.Find(s => s.Name == name);
        }

        private void Link(FsmStateAction action, FsmState state)
        {
            action.Fsm = this;
            action.State = state;
        }

        private static void Preprocess(FsmStateAction action)
        {
            action.Awake();
            action.OnPreprocess();
        }

        private static object Copy(object value)
        {
            object[] array = value as object[];
            return array == null ? value : array.Clone();
        }
    }
}
