/*
 * Animates a target's rotation as Euler angles, local or world, through the base class's random
 * tween loop.
 */
using UnityEngine;

namespace Code.com.dravevik.general.animation
{
    public class RotationAnimationScript : AbstractAnimationScript
    {
        public bool isLocal = true;

        protected override Vector3 GetValue()
        {
            Vector3 value = isLocal ? target.localRotation.eulerAngles : target.rotation.eulerAngles;

            // Wrapping each angle into -180..180 lets ranges around zero work. A read of 350
            // becomes -10, so tweening to 10 turns 20 degrees rather than 340.
            if (value.x < -180)
            {
                value.x += 360;
            }

            if (value.y < -180)
            {
                value.y += 360;
            }

            if (value.z < -180)
            {
                value.z += 360;
            }

            if (value.x > 180)
            {
                value.x -= 360;
            }

            if (value.y > 180)
            {
                value.y -= 360;
            }

            if (value.z > 180)
            {
                value.z -= 360;
            }

            return value;
        }

        protected override void SetValue(Vector3 value)
        {
            if (isLocal)
            {
                // Quaternion.Euler accepts the wrapped negative angles directly.
                target.localRotation = Quaternion.Euler(value);
            }
            else
            {
                target.rotation = Quaternion.Euler(value);
            }
        }
    }
}
