/*
 * Formats a color as hex text with alpha first or last, two digits per channel for values in 0–1;
 * each channel is scaled to 255 and truncated, so 0.5 becomes 127, written "7F".
 */
using UnityEngine;

namespace com.dravevik.general.extensions {
	static class ColorExtensions {
		public static string GetHexARGB(this Color color) {
			return "" 
				+ ((int)(color.a * 255)).ToString("X2")
				+ ((int)(color.r * 255)).ToString("X2")
				+ ((int)(color.g * 255)).ToString("X2")
				+ ((int)(color.b * 255)).ToString("X2");
		}

		public static string GetHexRGBA(this Color color) {
			return "" 
				+ ((int)(color.r * 255)).ToString("X2")
				+ ((int)(color.g * 255)).ToString("X2")
				+ ((int)(color.b * 255)).ToString("X2")
				+ ((int)(color.a * 255)).ToString("X2");
		}
	}
}
