// Stand-in for PlayMaker's GetPosition action (HutongGames.PlayMaker.Actions), written for this project's scripts.
namespace HutongGames.PlayMaker.Actions
{
    /// <summary>The target object; the scripts only read it from an action placed in the editor.</summary>
    public class GetPosition : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
    }
}
