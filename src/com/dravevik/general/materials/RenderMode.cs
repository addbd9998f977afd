namespace com.dravevik.general.materials
{
	/// <summary>
	/// The Standard shader's rendering mode, stored as a float in the material's _Mode property.
	/// </summary>
	public enum RenderMode
	{
		Opaque = 0,
		Cutout = 1,
		Fade = 2,
		Transparent = 3
	}
}
