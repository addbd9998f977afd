// Stand-in for TextMeshPro's TextAlignmentOptions (TMPro), written for this project's scripts.
namespace TMPro
{
    /// <summary>
    /// A horizontal flag (1 left, 2 center, 4 right, 8 justified) combined with a vertical one
    /// (256 top, 512 middle, 1024 bottom).
    /// </summary>
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Top = 258,
        TopRight = 260,
        Left = 513,
        Center = 514,
        Right = 516,
        Justified = 520,
        BottomLeft = 1025,
        Bottom = 1026,
        BottomRight = 1028
    }
}
