// Stand-in for DOTween's static DOTween class (DG.Tweening), written for this project's scripts.
namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// Kills every tween and clears the pools. Nothing here creates tweens, so there is
        /// nothing to kill.
        /// </summary>
        public static void Clear(bool destroy = false)
        {
        }
    }
}
