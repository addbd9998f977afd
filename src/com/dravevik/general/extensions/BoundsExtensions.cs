/*
 * Converts world-space boxes into a transform's local space and flattens boxes into 2D rectangles.
 */
using UnityEngine;

namespace com.dravevik.general.extensions {
	static class BoundsExtensions {
		public static Bounds WorldToLocal(this Bounds bounds, Transform transform) {
			Vector3 center = transform.InverseTransformPoint(bounds.center);
			Vector3 extents = bounds.extents;
			// Each world extent axis is carried into local space on its own, so the transform's
			// rotation and scale both apply.
			Vector3 axisX = transform.InverseTransformVector(extents.x, 0, 0);
			Vector3 axisY = transform.InverseTransformVector(0, extents.y, 0);
			Vector3 axisZ = transform.InverseTransformVector(0, 0, extents.z);
			// Summing absolute components gives the axis-aligned box that encloses the rotated
			// one; a 90° turn about Z swaps the x and y extents.
			extents.x = Mathf.Abs(axisX.x) + Mathf.Abs(axisY.x) + Mathf.Abs(axisZ.x);
			extents.y = Mathf.Abs(axisX.y) + Mathf.Abs(axisY.y) + Mathf.Abs(axisZ.y);
			extents.z = Mathf.Abs(axisX.z) + Mathf.Abs(axisY.z) + Mathf.Abs(axisZ.z);
			return new Bounds { center = center, extents = extents };
		}

		public static Rect ToRect(this Bounds bounds) {
			return new Rect(bounds.min, bounds.size);
		}
	}
}
