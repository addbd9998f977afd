// Stand-in for PlayMaker's SetStringValue action, with this game's notForLoc flag (HutongGames.PlayMaker.Actions), written for this project's scripts.
namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Copies stringValue into stringVariable. notForLoc marks a value that is not localised text
    /// (LocalisePlayMakerFSM skips such actions).
    /// </summary>
    public class SetStringValue : FsmStateAction
    {
        public FsmString stringVariable;
        public FsmString stringValue;
        public bool everyFrame;
        public bool notForLoc;

        public override void OnEnter()
        {
            DoSetStringValue();
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            DoSetStringValue();
        }

        private void DoSetStringValue()
        {
            if (stringVariable != null && stringValue != null)
            {
                stringVariable.Value = stringValue.Value;
            }
        }
    }
}
