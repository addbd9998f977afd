namespace com.dravevik.general.localisation
{
	/// <summary>
	/// The horizontal side localised text is aligned to; left and right swap in right-to-left
	/// languages.
	/// </summary>
	public enum TargetTextAlignment
	{
		LEFT,
		CENTER,
		RIGHT
	}
}
