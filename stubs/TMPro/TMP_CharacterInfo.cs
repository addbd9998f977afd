// Stand-in for TextMeshPro's TMP_CharacterInfo (TMPro), written for this project's scripts.
namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public char character;
        /// <summary>False for white space, which gets no quad.</summary>
        public bool isVisible;
        /// <summary>Index into TMP_TextInfo.meshInfo (always 0: one material).</summary>
        public int materialReferenceIndex;
        /// <summary>First of the character's four vertices; for white space, where the next quad starts.</summary>
        public int vertexIndex;
    }
}
