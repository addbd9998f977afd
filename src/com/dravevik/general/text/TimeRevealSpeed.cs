/*
 * Holds one step of a reveal speed map: from time onwards, TextMeshProTyper.TransformTime advances
 * warped time at speed times real time; the private helpers set speed to fixed values.
 */
using System;

namespace com.dravevik.general.text
{
    [Serializable]
    public class TimeRevealSpeed {
        public float time;

        public float speed = 1;

        void SetSpeed0()
        {
            this.speed = 0;
        }

        void SetSpeed05()
        {
            this.speed = 0.5f;
        }

        void SetSpeed08()
        {
            this.speed = 0.8f;
        }

        void SetSpeed1()
        {
            this.speed = 1f;
        }

        void SetSpeed13()
        {
            this.speed = 1.3f;
        }
    }
}
