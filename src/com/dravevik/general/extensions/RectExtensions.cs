/*
 * Clamps points into a rectangle and merges two rectangles into the smallest one that holds both.
 */
using UnityEngine;

namespace com.dravevik.general.extensions {
	public static class RectExtensions {
		public static Vector2 Constrain(this Rect rect, Vector2 position) {
			if (position.x < rect.xMin) {
				position.x = rect.xMin;
			}
			if (position.y < rect.yMin) {
				position.y = rect.yMin;
			}
			if (position.x > rect.xMax) {
				position.x = rect.xMax;
			}
			if (position.y > rect.yMax) {
				position.y = rect.yMax;
			}
			return position;
		}

		/// <summary>
		/// Only x and y are clamped and z passes through, so (−5, 3, 9) in a rect from (0,0) to
		/// (10,10) becomes (0, 3, 9).
		/// </summary>
		public static Vector3 Constrain(this Rect rect, Vector3 position) {
			if (position.x < rect.xMin) {
				position.x = rect.xMin;
			}
			if (position.y < rect.yMin) {
				position.y = rect.yMin;
			}
			if (position.x > rect.xMax) {
				position.x = rect.xMax;
			}
			if (position.y > rect.yMax) {
				position.y = rect.yMax;
			}
			return position;
		}

		/// <summary>
		/// The result spans both inputs even when they do not overlap: (0,0)-(1,1) and (5,5)-(6,6)
		/// give (0,0)-(6,6).
		/// </summary>
		public static Rect Union(this Rect rect, Rect otherRect) {
			return new Rect {
				xMin = rect.xMin < otherRect.xMin ? rect.xMin : otherRect.xMin,
				xMax = rect.xMax > otherRect.xMax ? rect.xMax : otherRect.xMax,
				yMin = rect.yMin < otherRect.yMin ? rect.yMin : otherRect.yMin,
				yMax = rect.yMax > otherRect.yMax ? rect.yMax : otherRect.yMax
			};
		}
	}
}
