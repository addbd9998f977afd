// Stand-in for TextMeshPro's TextMeshProUGUI component (TMPro: text on a UI canvas), written for this project's scripts.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
