/*
 * Swings the object about its local y axis like an undamped spring, stepping once per frame: with
 * defaults the angle goes 10, 14, 9.6.
 */
using UnityEngine;

namespace com.dravevik.general.transform
{
    public class Oscillate : MonoBehaviour {
        public float currentAngle = 0;
        public float currentSpeed = 10;
        public float springConstant = 0.6f;
        

        public void Update() {
            this.currentSpeed -= currentAngle * springConstant;
            this.currentAngle += currentSpeed;
            this.transform.localRotation = Quaternion.Euler(0, currentAngle, 0);
        }

    }
}
