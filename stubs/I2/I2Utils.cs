// Stand-in for I2 Localization's I2Utils (I2.Loc), written for this project's scripts.
using System;

namespace I2.Loc
{
    public static class I2Utils
    {
        /// <summary>Reverses the characters of each line, keeping the lines in their order.</summary>
        public static string ReverseText(string source)
        {
            if (source == null) return null;
            string[] lines = source.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                char[] chars = lines[i].ToCharArray();
                Array.Reverse(chars);
                lines[i] = new string(chars);
            }
            return string.Join("\n", lines);
        }
    }
}
