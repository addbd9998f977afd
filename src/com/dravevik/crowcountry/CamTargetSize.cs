namespace com.dravevik.crowcountry {
    /// <summary>
    /// The size of the texture the camera renders into before the post chain.
    /// </summary>
    public enum CamTargetSize {
        S1248x702,
        S624x351,
        S416x234,
        S550x400,
        S1x1
    }
}
