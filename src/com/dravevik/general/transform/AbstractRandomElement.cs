/*
 * Runs DoRandom on Awake, on enable, or both, as the two flags say. The transform subclass reads a
 * Vector3 through GetVal, replaces each enabled axis with a uniform random value between its min
 * and max, and writes it back through SetVal. Subclasses decide which transform property that is.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class AbstractRandomElement : MonoBehaviour {
        public bool onAwake = true;
        public bool onEnable = false;

        protected virtual void Awake(){
            if(onAwake) DecideToDoRandom();
        }
        protected virtual void OnEnable(){
            if(onEnable) DecideToDoRandom();
        }

        void DecideToDoRandom() {
            DoRandom();
        }

        public virtual bool ShouldRandomiseAtRuntimeOnSlowPlatforms(){
            return false;
        }

        public virtual void DoRandom(){
            /* NOP */
        }
    }
    public abstract class AbstractRandomTransformElement : AbstractRandomElement {
        public float xMin, xMax, yMin, yMax, zMin, zMax;
        public bool useX = true, useY = true, useZ = true;
        public Transform target;

        protected abstract Vector3 GetVal();
        protected abstract void SetVal(Vector3 val);

        void OnValidate() {
            // Defaults the target to this object's own transform when none is set.
            if(target == null) target = transform;
        }
        protected virtual void Reset() {
            // Calling OnValidate gives a newly added or reset component its default target.
            OnValidate();
        }
        protected virtual bool UseXMinMax() {
            return true;
        }
        protected virtual bool UseYMinMax() {
            return true;
        }
        protected virtual bool UseZMinMax() {
            return true;
        }
        public override void DoRandom() {
            // Axes that are turned off keep the value GetVal returned.
            Vector3 val = GetVal();
            if(useX) val.x = GetRandom(xMin, xMax);
            if(useY) val.y = GetRandom(yMin, yMax);
            if(useZ) val.z = GetRandom(zMin, zMax);
            SetVal(val);
        }

        float GetRandom(float min, float max){
            float delta = max-min;
            // Random.value lies in 0..1 inclusive. For min 2, max 6 and value 0.25, the result is
            // 2 + 4 × 0.25 = 3. If min > max, delta is negative and the result still lies between
            // the two.
            return min + delta * Random.value;
        }
    }
}
