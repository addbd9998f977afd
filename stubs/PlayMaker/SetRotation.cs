// Stand-in for PlayMaker's SetRotation action (HutongGames.PlayMaker.Actions), written for this project's scripts.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Sets the target's rotation (world or local) from quaternion, else vector (Euler angles),
    /// else its current angles; each of xAngle, yAngle, zAngle that is set overrides that angle.
    /// </summary>
    public class SetRotation : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmQuaternion quaternion;
        public FsmVector3 vector;
        public FsmFloat xAngle;
        public FsmFloat yAngle;
        public FsmFloat zAngle;
        public Space space;
        public bool everyFrame;

        public SetRotation()
        {
            Reset();
        }

        public override void Reset()
        {
            gameObject = new FsmOwnerDefault();
            quaternion = new FsmQuaternion { UseVariable = true };
            vector = new FsmVector3 { UseVariable = true };
            xAngle = new FsmFloat { UseVariable = true };
            yAngle = new FsmFloat { UseVariable = true };
            zAngle = new FsmFloat { UseVariable = true };
            space = Space.World;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            DoSetRotation();
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            DoSetRotation();
        }

        private void DoSetRotation()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go == null)
            {
                return;
            }
            Transform t = go.transform;
            Vector3 angles;
            if (!quaternion.IsNone)
            {
                angles = quaternion.Value.eulerAngles;
            }
            else if (!vector.IsNone)
            {
                angles = vector.Value;
            }
            else
            {
                angles = (space == Space.Self ? t.localRotation : t.rotation).eulerAngles;
            }
            if (!xAngle.IsNone)
            {
                angles.x = xAngle.Value;
            }
            if (!yAngle.IsNone)
            {
                angles.y = yAngle.Value;
            }
            if (!zAngle.IsNone)
            {
                angles.z = zAngle.Value;
            }
            if (space == Space.Self)
            {
                t.localRotation = Quaternion.Euler(angles);
            }
            else
            {
                t.rotation = Quaternion.Euler(angles);
            }
        }
    }
}
