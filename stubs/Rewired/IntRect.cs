// Stand-in for Rewired's IntRect struct (Rewired.Utils.Classes.Data), written for this project's scripts.
namespace Rewired.Utils.Classes.Data
{
    /// <summary>
    /// A rectangle in whole pixels; the scripts only hold one as a field.
    /// </summary>
    [System.Serializable]
    public struct IntRect
    {
    }
}
