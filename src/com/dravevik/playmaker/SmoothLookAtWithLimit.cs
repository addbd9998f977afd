/*
 * PlayMaker action that turns a GameObject toward a target object, an offset from it, or a world
 * position, once per LateUpdate. Each frame it slerps a stored rotation toward the look rotation
 * at a speed that may ramp up. It then clamps that rotation's Euler angles per axis, in world or
 * parent space, and applies the result. The finish event is sent while the facing is within
 * tolerance. Its state resets on entering the state or when the owner object changes.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

namespace com.dravevik.playmaker {
    [ActionCategory(ActionCategory.Transform)]
    [Tooltip("Smoothly Rotates a Game Object so its forward vector points at a Target. The target can be defined as a Game Object or a world Position. If you specify both, then the position will be used as a local offset from the object's position.")]
    public class SmoothLookAtWithLimit : FsmStateAction {
        [RequiredField]
        [Tooltip("The GameObject to rotate to face a target.")]
        public FsmOwnerDefault gameObject;

        [Tooltip("A target GameObject.")]
        public FsmGameObject targetObject;
        
        [Tooltip("The minimum angles for the limits")]
        public FsmVector3 angleLimitMin;
        [Tooltip("The maximum angles for the limits")]
        public FsmVector3 angleLimitMax;
        [Tooltip("Use local angles for limits")]
        public FsmBool limitIsLocal;
        [Tooltip("If the limit should smooth when crossing over threshold")]
        public FsmBool limitSmooth;
        
        [Tooltip("A target position. If a Target Object is defined, this is used as a local offset.")]
        public FsmVector3 targetPosition;

        [Tooltip("Used to keep the game object generally upright. If left undefined the world y axis is used.")]
        public FsmVector3 upVector;
        [Tooltip("Force the game object to remain vertical. Useful for characters.")]
        public FsmBool keepVertical;

        [HasFloatSlider(0.5f, 15f)]
        [Tooltip("How fast the look at moves.")]
        public FsmFloat speed;

        [HasFloatSlider(0, 15)]
        [Tooltip("How fast the speed ramps up to full")]
        public FsmFloat speedRampTime;

        [Tooltip("Draw a line in the Scene View to the look at position.")]
        public FsmBool debug;

        [Tooltip("If the angle to the target is less than this, send the Finish Event below. Measured in degrees.")]
        public FsmFloat finishTolerance;
        
        [Tooltip("Event to send if the angle to target is less than the Finish Tolerance.")]
        public FsmEvent finishEvent;

        /// <summary>
        /// previousGo detects a change of owner. lastRotation is the smoothed rotation carried
        /// between frames and can differ from the applied one when limitSmooth is off.
        /// </summary>
        private GameObject previousGo;
        private Quaternion lastRotation;
        private Quaternion desiredRotation;
        private float currentSpeed;

        public override void Reset() {
            gameObject = null;
            targetObject = null;
            targetPosition = new FsmVector3 {UseVariable = true};
            upVector = new FsmVector3 {UseVariable = true};
            keepVertical = true;

            debug = false;

            speed = 5f;
            speedRampTime = 0;
            finishTolerance = 1f;
            finishEvent = null;

            angleLimitMin = new FsmVector3(new Vector3(-90,-90,-90));
            angleLimitMax = new FsmVector3(new Vector3(90,90,90));
            limitIsLocal = true;
            limitSmooth = true;
            
            currentSpeed = 0;
        }

        public override void OnPreprocess() {
            // Makes the FSM call OnLateUpdate, so the turn is applied after Update-time movement.
            Fsm.HandleLateUpdate = true;
        }

        public override void OnEnter() {
            // Clearing previousGo makes the first late update recapture the object's current
            // rotation and restart the speed ramp.
            previousGo = null;
            ResetSpeedRamp();
        }

        private void ResetSpeedRamp() {
            // With no ramp time the speed starts at full. This also stops the ramp step, which
            // divides by speedRampTime, from running.
            if (speedRampTime.Value == 0) {
                currentSpeed = speed.Value;
                return;
            }

            currentSpeed = 0;
        }
        
        public override void OnLateUpdate() {
            DoSmoothLookAt();
        }

        private void DoSmoothLookAt() {
            var go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go == null) {
                return;
            }

            var target = targetObject.Value;
            if (target == null && targetPosition.IsNone) {
                return;
            }

            // if we just started looking at a new target, ease out of the old rotation
            if (previousGo != go) {
                lastRotation = go.transform.rotation;
                desiredRotation = lastRotation;
                previousGo = go;
                ResetSpeedRamp();
            }

            Vector3 lookPosition;
            if (target != null) {
                lookPosition = targetPosition.IsNone ? target.transform.position : target.transform.TransformPoint(targetPosition.Value);
            }
            else {
                lookPosition = targetPosition.Value;
            }

            if (keepVertical.Value) {
                // Flattening the look point to the object's height limits the turn to yaw; the
                // finish check below uses the flattened point too.
                lookPosition.y = go.transform.position.y;
            }

            // calculate the desired rotation
            var lookVector = lookPosition - go.transform.position;
            // A zero look vector keeps the previous desired rotation rather than asking
            // LookRotation for a zero direction.
            if (lookVector != Vector3.zero && lookVector.sqrMagnitude > 0) {
                desiredRotation = Quaternion.LookRotation(lookVector, 
                    upVector.IsNone ? Vector3.up : upVector.Value);
            }

            if (currentSpeed < speed.Value) {
                // Speed rises linearly to full over speedRampTime seconds; e.g. speed 5 with a 0.5
                // s ramp adds 0.2 per 0.02 s frame and reaches 5 after 25 frames.
                currentSpeed += speed.Value * Time.deltaTime / speedRampTime.Value;
                if (currentSpeed > speed.Value) {
                    currentSpeed = speed.Value;
                }
            }
            // Each frame moves the fraction currentSpeed × deltaTime of the remaining turn, e.g. 5
            // × 0.02 = 0.1, so the motion slows as it nears the target.
            lastRotation = Quaternion.Slerp(lastRotation, desiredRotation, currentSpeed * Time.deltaTime);

            var turnQuat = lastRotation;
            // In local mode the limits are measured against the parent's rotation; an object
            // without a parent falls back to world angles.
            if (limitIsLocal.Value && go.transform.parent != null) {
                turnQuat = Quaternion.Inverse(go.transform.parent.rotation)*turnQuat;
            }

            // clamp values to limits
            var angles = turnQuat.eulerAngles;
            // Wrapping maps each Euler component into −180..180 before clamping, e.g. 300 becomes
            // −60.
            while (angles.x > 180) {
                angles.x -= 360;
            }

            while (angles.y > 180) {
                angles.y -= 360;
            }

            while (angles.z > 180) {
                angles.z -= 360;
            }

            while (angles.x < -180) {
                angles.x += 360;
            }

            while (angles.y < -180) {
                angles.y += 360;
            }

            while (angles.z < -180) {
                angles.z += 360;
            }

            
            // Each axis is clamped on its own, so this limits Euler components rather than the
            // angle to the target.
            angles = Vector3.Max(angles, angleLimitMin.Value);
            angles = Vector3.Min(angles, angleLimitMax.Value);
            
            turnQuat = Quaternion.Euler(angles);
            if (limitIsLocal.Value && go.transform.parent != null) {
                turnQuat = go.transform.parent.rotation * turnQuat;
            }

            // With limitSmooth on, the next slerp starts from the clamped rotation. With it off,
            // lastRotation keeps following the target past the limit while the object stays
            // clamped.
            if (limitSmooth.Value) {
                lastRotation = turnQuat;
            }

            go.transform.rotation = turnQuat;

            // debug line from object to look at target/position
            if (debug.Value) {
                Debug.DrawLine(go.transform.position, lookPosition, Color.grey);
            }

            // within finish tolerance of target?
            if (finishEvent != null && Mathf.Abs(Vector3.Angle(lookPosition - go.transform.position, go.transform.forward)) <= finishTolerance.Value) {
                // The event is sent on every late update that stays within tolerance, and the
                // action never finishes itself.
                Fsm.Event(finishEvent);
            }
        }
    }
}
