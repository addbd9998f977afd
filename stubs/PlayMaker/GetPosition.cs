// Stand-in for PlayMaker's GetPosition action (HutongGames.PlayMaker.Actions), written for this project's scripts.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>Reads the target's position (world or local) into vector and/or x, y, z.</summary>
    public class GetPosition : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmVector3 vector;
        public FsmFloat x;
        public FsmFloat y;
        public FsmFloat z;
        public Space space;
        public bool everyFrame;

        public GetPosition()
        {
            Reset();
        }

        public override void Reset()
        {
            gameObject = new FsmOwnerDefault();
            vector = new FsmVector3 { UseVariable = true };
            x = new FsmFloat { UseVariable = true };
            y = new FsmFloat { UseVariable = true };
            z = new FsmFloat { UseVariable = true };
            space = Space.World;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            DoGetPosition();
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            DoGetPosition();
        }

        private void DoGetPosition()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go == null)
            {
                return;
            }
            Vector3 position = space == Space.World ? go.transform.position : go.transform.localPosition;
            vector.Value = position;
            x.Value = position.x;
            y.Value = position.y;
            z.Value = position.z;
        }
    }
}
