namespace Code.com.dravevik.general.animation
{
	/// <summary>
	/// Where AnimationState reads its state from: the target being active, or the target's name.
	/// </summary>
	public enum StateType
	{
		ACTIVE,
		NAME
	}
}
