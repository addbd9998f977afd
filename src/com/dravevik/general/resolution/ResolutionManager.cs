using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.resolution
{
    /// <summary>
    /// Lists the sizes the screen offers, filtered by height and shape.
    /// </summary>
    public static class ResolutionManager
    {
        /// <summary>
        /// The screen's sizes whose height is from minHeight to maxHeight and whose shape is one of
        /// aspects, smallest first. A size offered at several refresh rates is listed once.
        /// </summary>
        public static List<Resolution> GetResolutions(int maxHeight, int minHeight, List<AspectRatio> aspects)
        {
            List<Resolution> resolutions = new List<Resolution>();
            UnityEngine.Resolution[] screenResolutions = Screen.resolutions;
            if (screenResolutions == null || aspects == null)
            {
                return resolutions;
            }

            for (int i = 0; i < screenResolutions.Length; i++)
            {
                int w = screenResolutions[i].width;
                int h = screenResolutions[i].height;
                if (h < minHeight || h > maxHeight || !MatchesAny(w, h, aspects) || Contains(resolutions, w, h))
                {
                    continue;
                }
                resolutions.Add(new Resolution(w, h));
            }

            resolutions.Sort((a, b) => a.h != b.h ? a.h.CompareTo(b.h) : a.w.CompareTo(b.w));
            return resolutions;
        }

        private static bool MatchesAny(int w, int h, List<AspectRatio> aspects)
        {
            for (int i = 0; i < aspects.Count; i++)
            {
                if (Matches(w, h, aspects[i]))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Matches(int w, int h, AspectRatio aspect)
        {
            switch (aspect)
            {
                case AspectRatio._16X9:
                    return w * 9 == h * 16;
            }
            return false;
        }

        private static bool Contains(List<Resolution> resolutions, int w, int h)
        {
            for (int i = 0; i < resolutions.Count; i++)
            {
                if (resolutions[i].w == w && resolutions[i].h == h)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
