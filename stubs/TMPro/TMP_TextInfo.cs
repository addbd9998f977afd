// Stand-in for TextMeshPro's TMP_TextInfo (TMPro), written for this project's scripts.
namespace TMPro
{
    public class TMP_TextInfo
    {
        /// <summary>One entry a parsed character.</summary>
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        /// <summary>One mesh a material; here always a single one.</summary>
        public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { vertices = new UnityEngine.Vector3[0], colors32 = new UnityEngine.Color32[0] } };
    }
}
