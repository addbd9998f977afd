// Stand-in for PlayMaker's FsmStateAction, the base of FSM actions (HutongGames.PlayMaker), written for this project's scripts.
namespace HutongGames.PlayMaker
{
    /// <summary>
    /// An action in a state. The FSM calls OnEnter when the state is entered, then OnUpdate /
    /// OnLateUpdate / OnGUI each frame while the action is Active (entered, not finished); once
    /// every action of the state has finished the FSM sends FINISHED. OnExit runs on leaving.
    /// </summary>
    public abstract class FsmStateAction
    {
        internal bool entered;

        public Fsm Fsm { get; internal set; }

        public FsmState State { get; internal set; }

        public bool Active { get; internal set; }

        public bool Finished { get; internal set; }

        public bool Enabled { get; set; } = true;

        public void Finish()
        {
            Active = false;
            Finished = true;
        }

        public virtual void Reset() { }

        public virtual void Awake() { }

        public virtual void OnPreprocess() { }

        public virtual void OnEnter() { }

        public virtual void OnExit() { }

        public virtual void OnUpdate() { }

        public virtual void OnLateUpdate() { }

        public virtual void OnGUI() { }

        public virtual string ErrorCheck()
        {
            return string.Empty;
        }
    }
}
