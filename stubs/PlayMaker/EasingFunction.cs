// Stand-in for HutongGames.EasingFunction (PlayMaker's easing curves), written for this project's scripts.
using System;

namespace HutongGames
{
    /// <summary>Easing curves: GetEasingFunction(ease)(start, end, value) goes from start (value 0) to end (value 1).</summary>
    public static class EasingFunction
    {
        public enum Ease
        {
            Linear,
            EaseInQuad,
            EaseOutQuad,
            EaseInOutQuad,
            EaseInCubic,
            EaseOutCubic,
            EaseInOutCubic,
            EaseInQuart,
            EaseOutQuart,
            EaseInOutQuart,
            EaseInQuint,
            EaseOutQuint,
            EaseInOutQuint,
            EaseInSine,
            EaseOutSine,
            EaseInOutSine,
            EaseInExpo,
            EaseOutExpo,
            EaseInOutExpo,
            EaseInCirc,
            EaseOutCirc,
            EaseInOutCirc,
            EaseInBack,
            EaseOutBack,
            EaseInOutBack,
            EaseInBounce,
            EaseOutBounce,
            EaseInOutBounce,
            EaseInElastic,
            EaseOutElastic,
            EaseInOutElastic,
            Spring
        }

        public delegate float Function(float start, float end, float value);

        public static Function GetEasingFunction(Ease ease)
        {
            Func<float, float> curve = Curve(ease);
            return (start, end, value) => start + (end - start) * curve(value);
        }

        // Each curve maps 0 to 0 and 1 to 1 (Back, Elastic and Spring overshoot on the way).
        private static Func<float, float> Curve(Ease ease)
        {
            switch (ease)
            {
                case Ease.EaseInQuad: return t => t * t;
                case Ease.EaseOutQuad: return t => Out(t, u => u * u);
                case Ease.EaseInOutQuad: return t => InOut(t, u => u * u);
                case Ease.EaseInCubic: return t => t * t * t;
                case Ease.EaseOutCubic: return t => Out(t, u => u * u * u);
                case Ease.EaseInOutCubic: return t => InOut(t, u => u * u * u);
                case Ease.EaseInQuart: return t => t * t * t * t;
                case Ease.EaseOutQuart: return t => Out(t, u => u * u * u * u);
                case Ease.EaseInOutQuart: return t => InOut(t, u => u * u * u * u);
                case Ease.EaseInQuint: return t => t * t * t * t * t;
                case Ease.EaseOutQuint: return t => Out(t, u => u * u * u * u * u);
                case Ease.EaseInOutQuint: return t => InOut(t, u => u * u * u * u * u);
                case Ease.EaseInSine: return SineIn;
                case Ease.EaseOutSine: return t => Out(t, SineIn);
                case Ease.EaseInOutSine: return t => InOut(t, SineIn);
                case Ease.EaseInExpo: return ExpoIn;
                case Ease.EaseOutExpo: return t => Out(t, ExpoIn);
                case Ease.EaseInOutExpo: return t => InOut(t, ExpoIn);
                case Ease.EaseInCirc: return CircIn;
                case Ease.EaseOutCirc: return t => Out(t, CircIn);
                case Ease.EaseInOutCirc: return t => InOut(t, CircIn);
                case Ease.EaseInBack: return BackIn;
                case Ease.EaseOutBack: return t => Out(t, BackIn);
                case Ease.EaseInOutBack: return t => InOut(t, BackIn);
                case Ease.EaseInBounce: return t => Out(t, BounceOut);
                case Ease.EaseOutBounce: return BounceOut;
                case Ease.EaseInOutBounce: return t => InOut(t, u => Out(u, BounceOut));
                case Ease.EaseInElastic: return ElasticIn;
                case Ease.EaseOutElastic: return t => Out(t, ElasticIn);
                case Ease.EaseInOutElastic: return t => InOut(t, ElasticIn);
                case Ease.Spring: return SpringCurve;
                default: return t => t;
            }
        }

        // The mirror of an ease-in curve: fast first, slow at the end.
        private static float Out(float t, Func<float, float> easeIn)
        {
            return 1f - easeIn(1f - t);
        }

        // Ease-in over the first half, its mirror over the second.
        private static float InOut(float t, Func<float, float> easeIn)
        {
            return t < 0.5f ? easeIn(2f * t) / 2f : 1f - easeIn(2f - 2f * t) / 2f;
        }

        private static float SineIn(float t)
        {
            return 1f - MathF.Cos(t * MathF.PI / 2f);
        }

        private static float ExpoIn(float t)
        {
            return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
        }

        private static float CircIn(float t)
        {
            return 1f - MathF.Sqrt(MathF.Max(0f, 1f - t * t));
        }

        // Pulls back below 0 (about 10%) before going to 1.
        private static float BackIn(float t)
        {
            const float s = 1.70158f;
            return t * t * ((s + 1f) * t - s);
        }

        // Four parabolic bounces of shrinking height, landing on 1.
        private static float BounceOut(float t)
        {
            const float n = 7.5625f;
            if (t < 1f / 2.75f)
            {
                return n * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return n * t * t + 0.984375f;
        }

        // A sine wave growing exponentially toward 1, with a period of 0.3.
        private static float ElasticIn(float t)
        {
            if (t <= 0f || t >= 1f)
            {
                return t <= 0f ? 0f : 1f;
            }
            const float period = 0.3f;
            return -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1f - period / 4f) * 2f * MathF.PI / period);
        }

        // Overshoots 1 and settles back onto it with a damped wobble.
        private static float SpringCurve(float t)
        {
            t = MathF.Max(0f, MathF.Min(1f, t));
            return (MathF.Sin(t * MathF.PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
        }
    }
}
