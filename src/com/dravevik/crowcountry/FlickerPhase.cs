namespace com.dravevik.crowcountry
{
    /// <summary>
    /// The phase of a LightFlicker: a long dark wait, a lit blip, or a short dark gap between blips.
    /// </summary>
    public enum FlickerPhase
    {
        WAITING,
        FLICKER_ON,
        FLICKER_OFF
    }
}
