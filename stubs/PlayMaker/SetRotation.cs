// Stand-in for PlayMaker's SetRotation action (HutongGames.PlayMaker.Actions), written for this project's scripts.
namespace HutongGames.PlayMaker.Actions
{
    /// <summary>The y angle; the scripts only read it from an action placed in the editor.</summary>
    public class SetRotation : FsmStateAction
    {
        public FsmFloat yAngle;
    }
}
