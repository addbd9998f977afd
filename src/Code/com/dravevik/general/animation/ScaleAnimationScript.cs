/*
 * Animates a target's local scale through the base class's random tween loop. It can use one
 * random value for all three axes, which keeps the scale uniform.
 */
using Code.com.dravevik.general.animation;
using UnityEngine;


namespace Code.com.dravevik.general.animation
{
    public class ScaleAnimationScript : AbstractAnimationScript
    {
        public bool useXForAll = false;

        protected override Vector3 GetValue()
        {
            return target.localScale;
        }

        protected override void SetValue(Vector3 value)
        {
            target.localScale = value;
        }

        /// <summary>
        /// With useXForAll set, the Y and Z ranges are reported as unused, since only the X range
        /// is read.
        /// </summary>
        protected override bool UseYMinMax()
        {
            return useXForAll == false;
        }

        protected override bool UseZMinMax()
        {
            return useXForAll == false;
        }

        protected override void PickRandom()
        {
            _duration = Random.Range(durMin, durMax);

            _target = Vector3.zero;

            if (useX) _target.x = Random.Range(xMin, xMax);

            if (useXForAll)
            {
                // Copies the X pick, so an X of 1.2 gives a scale of 1.2 on every enabled axis.
                if (useY) _target.y = _target.x;
                if (useZ) _target.z = _target.x;
            }
            else
            {
                if (useY) _target.y = Random.Range(yMin, yMax);
                if (useZ) _target.z = Random.Range(zMin, zMax);
            }
        }
    }
}
