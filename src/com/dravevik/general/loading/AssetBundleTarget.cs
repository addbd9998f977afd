namespace com.dravevik.general.loading {
	/// <summary>
	/// The platform whose asset bundle folder LoadingManager reads.
	/// </summary>
	public enum AssetBundleTarget {
		IOS,
		ANDROID,
		WIN,
		OSX,
		TVOS,
		SWITCH,
		PS4,
		XBO
	}
}
