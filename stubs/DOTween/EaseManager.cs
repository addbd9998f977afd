// Stand-in for DOTween's EaseManager (DG.Tweening.Core.Easing), written for this project's scripts.
using System;

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        private const float HalfPi = (float)(Math.PI / 2);
        private const float TwoPi = (float)(Math.PI * 2);

        /// <summary>
        /// The eased fraction (0 at the start, 1 at the end) after time of duration. Time is
        /// clamped to 0..duration; a duration of 0 or less counts as finished. customEase is not
        /// used. overshootOrAmplitude is the Back overshoot or the Elastic amplitude; period is
        /// the Elastic period (0 picks 0.3, or 0.45 for InOutElastic).
        /// </summary>
        public static float Evaluate(Ease easeType, object customEase, float time, float duration, float overshootOrAmplitude, float period)
        {
            float t = duration <= 0f ? 1f : Math.Clamp(time / duration, 0f, 1f);
            float s = overshootOrAmplitude;
            switch (easeType)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * HalfPi);
                case Ease.OutSine: return MathF.Sin(t * HalfPi);
                case Ease.InOutSine: return (1f - MathF.Cos(t * MathF.PI)) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f) return t;
                    return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : 1f - MathF.Pow(2f, 10f - 20f * t) / 2f;
                case Ease.InCirc: return 1f - MathF.Sqrt(1f - t * t);
                case Ease.OutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - MathF.Sqrt(1f - 4f * t * t)) / 2f
                        : (1f + MathF.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t))) / 2f;
                case Ease.InElastic: return 1f - OutElastic(1f - t, s, period == 0f ? 0.3f : period);
                case Ease.OutElastic: return OutElastic(t, s, period == 0f ? 0.3f : period);
                case Ease.InOutElastic:
                {
                    float p = period == 0f ? 0.45f : period;
                    return t < 0.5f ? (1f - OutElastic(1f - 2f * t, s, p)) / 2f : (1f + OutElastic(2f * t - 1f, s, p)) / 2f;
                }
                case Ease.InBack: return InBack(t, s);
                case Ease.OutBack: return 1f - InBack(1f - t, s);
                case Ease.InOutBack:
                    return t < 0.5f ? InBack(2f * t, s * 1.525f) / 2f : 1f - InBack(2f - 2f * t, s * 1.525f) / 2f;
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default: return Out(t, 2); // Unset: DOTween's default ease, OutQuad
            }
        }

        private static float In(float t, int power) { return MathF.Pow(t, power); }

        private static float Out(float t, int power) { return 1f - MathF.Pow(1f - t, power); }

        private static float InOut(float t, int power)
        {
            return t < 0.5f ? MathF.Pow(2f * t, power) / 2f : 1f - MathF.Pow(2f - 2f * t, power) / 2f;
        }

        // Goes back by the overshoot before moving forward; an overshoot of 0 is a plain cubic.
        private static float InBack(float t, float overshoot) { return t * t * ((overshoot + 1f) * t - overshoot); }

        // A decaying sine around 1; amplitudes below 1 count as 1.
        private static float OutElastic(float t, float amplitude, float period)
        {
            if (t <= 0f || t >= 1f) return t;
            float a = amplitude < 1f ? 1f : amplitude;
            float shift = period / TwoPi * MathF.Asin(1f / a);
            return a * MathF.Pow(2f, -10f * t) * MathF.Sin((t - shift) * TwoPi / period) + 1f;
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
