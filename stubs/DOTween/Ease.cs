// Stand-in for DOTween's Ease enum (DG.Tweening), written for this project's scripts.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InOutQuad
    }
}
