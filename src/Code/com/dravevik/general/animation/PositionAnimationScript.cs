/*
 * Animates a target's position through the base class's random tween loop, in local or world space
 * depending on isLocal. Reading and writing use the same space, so the values stay consistent.
 */
using UnityEngine;

namespace Code.com.dravevik.general.animation
{
    public class PositionAnimationScript : AbstractAnimationScript
    {
        public bool isLocal = true;

        protected override Vector3 GetValue()
        {
            if (isLocal)
            {
                return target.localPosition;
            }

            return target.position;
        }

        protected override void SetValue(Vector3 value)
        {
            if (isLocal)
            {
                target.localPosition = value;
            }
            else
            {
                target.position = value;
            }
        }
    }
}
