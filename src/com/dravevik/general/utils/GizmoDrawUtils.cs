/*
 * Draws Gizmos outlines in the z = 0 plane: rectangles as four lines and circles as 36 segments.
 * Points can first go through an extra matrix and then from the given transform's local space into
 * world space.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
	public class GizmoDrawUtils {
        public static void DrawRect(Rect rect, Transform transform = null, Matrix4x4 extraTransform = default(Matrix4x4)) {
            // Rect.min is the corner with the smallest x and y, so the rectangle extends toward
            // positive x and y.
            DrawRect(rect.min.x, rect.min.y, rect.size.x, rect.size.y, transform, extraTransform);
        }
		public static void DrawRect(float x, float y, float width, float height, Transform transform = null, Matrix4x4 extraTransform = default(Matrix4x4)){
            // The default Matrix4x4 is all zeros, so it stands for no extra transform and becomes
            // identity. A caller who passes a zero matrix on purpose also gets identity.
            if(extraTransform == default(Matrix4x4)) extraTransform = Matrix4x4.identity;
            // A negative size is clamped to zero, so the outline collapses to a line or a point.
            if(width < 0) width = 0;
            if(height < 0) height = 0;
            Vector3 topLeft = new Vector3(x, y, 0), topRight = new Vector3(x + width, y, 0), bottomRight = new Vector3(x + width, y + height, 0), bottomLeft = new Vector3(x, y + height, 0);
            // The extra matrix is applied before the transform's local-to-world step.
            topLeft = extraTransform.MultiplyPoint(topLeft);
            topRight = extraTransform.MultiplyPoint(topRight);
            bottomRight = extraTransform.MultiplyPoint(bottomRight);
            bottomLeft = extraTransform.MultiplyPoint(bottomLeft);
            if(transform != null){
                Gizmos.DrawLine(transform.TransformPoint(topLeft), transform.TransformPoint(topRight));
                Gizmos.DrawLine(transform.TransformPoint(topRight), transform.TransformPoint(bottomRight));
                Gizmos.DrawLine(transform.TransformPoint(bottomRight), transform.TransformPoint(bottomLeft));
                Gizmos.DrawLine(transform.TransformPoint(bottomLeft), transform.TransformPoint(topLeft));
            } else {
                Gizmos.DrawLine(topLeft, topRight);
                Gizmos.DrawLine(topRight, bottomRight);
                Gizmos.DrawLine(bottomRight, bottomLeft);
                Gizmos.DrawLine(bottomLeft, topLeft);
            }
        }
        public static void DrawCircle(Vector2 center, float r, Transform transform = null) {
            DrawCircle(center.x, center.y, r, transform);
        }
        public static void DrawCircle(float x, float y, float r, Transform transform = null) {
            // 36 edges make 10-degree steps.
            int edges = 36;
            for (int i = 0; i < edges; i++)
            {
                float thetaCurrent = i * 2 * Mathf.PI / edges;
                float thetaNext = (i + 1) * 2 * Mathf.PI / edges;
                // Sine gives x and cosine gives y, so i = 0 is (x, y + r) and i = 9 is (x + r, y).
                // The last segment ends at 2π, which closes the circle.
                Vector3 pointCurrent = new Vector3(Mathf.Sin(thetaCurrent) * r + x, Mathf.Cos(thetaCurrent) * r + y);
                Vector3 pointNext = new Vector3(Mathf.Sin(thetaNext) * r + x, Mathf.Cos(thetaNext) * r + y);
                if(transform != null){
                    Gizmos.DrawLine(transform.TransformPoint(pointCurrent), transform.TransformPoint(pointNext));
                } else {
                    Gizmos.DrawLine(pointCurrent, pointNext);
                }
            }
        }
    }
}
