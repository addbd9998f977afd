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
            EaseInSine,
            EaseOutSine,
            EaseInOutSine
        }

        public delegate float Function(float start, float end, float value);

        public static Function GetEasingFunction(Ease ease)
        {
            Func<float, float> curve = Curve(ease);
            return (start, end, value) => start + (end - start) * curve(value);
        }

        // Each curve maps 0 to 0 and 1 to 1.
        private static Func<float, float> Curve(Ease ease)
        {
            switch (ease)
            {
                case Ease.EaseInQuad: return t => t * t;
                case Ease.EaseOutQuad: return t => Out(t, u => u * u);
                case Ease.EaseInOutQuad: return t => InOut(t, u => u * u);
                case Ease.EaseInSine: return SineIn;
                case Ease.EaseOutSine: return t => Out(t, SineIn);
                case Ease.EaseInOutSine: return t => InOut(t, SineIn);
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
    }
}
