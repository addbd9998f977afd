// Stand-in for PlayMaker's FsmEvent and FsmOwnerDefault (HutongGames.PlayMaker), written for this project's scripts.
namespace HutongGames.PlayMaker
{
    /// <summary>An event an FSM state may have a transition for; events match by name.</summary>
    public class FsmEvent
    {
        public FsmEvent(string name)
        {
            Name = name;
        }

        public static FsmEvent Finished { get; } = new FsmEvent("FINISHED");

        public string Name { get; set; }
    }

    public enum OwnerDefaultOption
    {
        UseOwner,
        SpecifyGameObject
    }

    /// <summary>
    /// An action's target object: the FSM's own GameObject (UseOwner, the default) or the one in
    /// GameObject. Setting GameObject selects SpecifyGameObject, as picking an object in
    /// PlayMaker's editor does.
    /// </summary>
    public class FsmOwnerDefault
    {
        private FsmGameObject _gameObject = new FsmGameObject();

        public OwnerDefaultOption OwnerOption { get; set; }

        public FsmGameObject GameObject
        {
            get { return _gameObject; }
            set
            {
                _gameObject = value ?? new FsmGameObject();
                OwnerOption = value == null ? OwnerDefaultOption.UseOwner : OwnerDefaultOption.SpecifyGameObject;
            }
        }
    }
}
