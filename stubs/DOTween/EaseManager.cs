// Stand-in for DOTween's EaseManager (DG.Tweening.Core.Easing), written for this project's scripts.
using System;

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        /// <summary>
        /// The eased fraction (0 at the start, 1 at the end) after time of duration. Time is
        /// clamped to 0..duration; a duration of 0 or less counts as finished. customEase,
        /// overshootOrAmplitude and period are not used by Linear and InOutQuad.
        /// </summary>
        public static float Evaluate(Ease easeType, object customEase, float time, float duration, float overshootOrAmplitude, float period)
        {
            float t = duration <= 0f ? 1f : Math.Clamp(time / duration, 0f, 1f);
            return easeType == Ease.Linear ? t : InOut(t, 2); // otherwise InOutQuad
        }

        private static float InOut(float t, int power)
        {
            return t < 0.5f ? MathF.Pow(2f * t, power) / 2f : 1f - MathF.Pow(2f - 2f * t, power) / 2f;
        }
    }
}
