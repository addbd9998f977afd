// Stand-in for TextMeshPro's TextMeshPro component (TMPro: text in the world), written for this project's scripts.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
