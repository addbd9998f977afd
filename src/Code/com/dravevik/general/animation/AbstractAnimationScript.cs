/*
 * Base for components that tween one Vector3 property of a target transform. Each move runs from
 * the current value to a random value picked per axis from min and max ranges, over a duration
 * picked from durMin to durMax. Subclasses read and write the property through GetValue and
 * SetValue. Update advances time and applies the eased value. At the end of each move it fires
 * OnNextAnimation, then loops, reverses, stops or starts a new move. Optional waits alternate with
 * moves, and their length is either random or a factor of the last move's duration.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using com.dravevik.playmaker;


namespace Code.com.dravevik.general.animation
{
    public abstract class AbstractAnimationScript : AbstractPMReplacement
    {
        public AnimationEvent OnNextAnimation;
        public Ease easeType = Ease.InOutQuad;
        public AnimationLoopType loop;
        public AnimationWaitType wait = AnimationWaitType.NONE;
        public bool waitBefore = false;
        /// <summary>
        /// Multiplies the preceding move's length to give the wait, so a 2 second move with factor
        /// 0.5 gives a 1 second wait.
        /// </summary>
        [FormerlySerializedAs("waitFactorAfter")] public float waitFactor;

        /// <summary>
        /// When set, OnValidate overwrites all six ranges with -size..size, so a size of 3 gives
        /// -3..3 on every axis.
        /// </summary>
        public bool useSize = false;
        public float size = 0f;

        public float durMin = 1f;
        public float durMax = 2f;
        public float waitMin = 1f;
        public float waitMax = 2f;

        public float xMin = 0f;
        public float xMax = 0f;
        public float yMin = 0f;
        public float yMax = 0f;
        public float zMin = 0f;
        public float zMax = 0f;

        /// <summary>
        /// An axis that is turned off keeps its current value, because UpdateValue only writes the
        /// enabled axes.
        /// </summary>
        public bool useX = true;
        public bool useY = true;
        public bool useZ = true;

        public Transform target;
        public bool targetSelf = true;

        protected float _time;
        protected float _duration;
        protected Vector3 _value;
        protected Vector3 _target;
        protected Vector3 _start;
        protected Vector3 _diff;
        /// <summary>
        /// True while a wait runs. During a wait the value is not written and the target equals the
        /// start.
        /// </summary>
        protected bool _isWaiting;
        protected bool _isDone;
        private bool _hasTarget = false;
        private bool _yoyoBack = false;

        protected abstract Vector3 GetValue();
        protected abstract void SetValue(Vector3 value);

        void OnValidate()
        {
            if (targetSelf && target != transform)
            {
                target = transform;
            }

            if (target == null)
            {
                target = transform;
            }

            if (useSize)
            {
                xMin = -size;
                xMax = size;
                yMin = -size;
                yMax = size;
                zMin = -size;
                zMax = size;
            }
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, so it gets the
        /// same checks OnValidate applies.
        /// </summary>
        protected virtual void Reset()
        {
            OnValidate();
        }

        /// <summary>
        /// These return true by default, and subclasses override them to report which ranges apply.
        /// </summary>
        protected virtual bool UseXMinMax()
        {
            return true;
        }

        protected virtual bool UseYMinMax()
        {
            return true;
        }

        protected virtual bool UseZMinMax()
        {
            return true;
        }

        protected bool WaitRange() => wait == AnimationWaitType.RANGE;

        protected bool WaitFactor() => wait == AnimationWaitType.FACTOR;

        protected bool WaitAny() => wait != AnimationWaitType.NONE;
        
        private void OnEnable()
        {
            if (target == null && targetSelf)
            {
                target = transform;
            }

            if (target == null)
            {
                _hasTarget = false;
                return;
            }
            
            _hasTarget = true;
            _isDone = false;

            if (wait != AnimationWaitType.NONE)
            {
                // NextAnimation flips this flag. With waitBefore true the component starts with a
                // wait, and with false it starts straight with a move.
                _isWaiting = !waitBefore;
            }

            NextAnimation();
        }

        private void Update()
        {
            if (!_hasTarget) return;

            if (_isDone)
            {
                // Once a ONESHOT move has finished, the event fires on every frame rather than
                // once.
                OnNextAnimation?.Invoke();
                return;
            }

            _time += Time.deltaTime;

            bool nextAnimation = false;

            if (_time >= _duration)
            {
                // Clamping makes the last frame land exactly on the target before the next step is
                // chosen.
                _time = _duration;
                nextAnimation = true;
            }

            if (!_isWaiting)
            {
                UpdateValue();
                SetValue(_value);
            }

            if (nextAnimation)
            {
                OnNextAnimation?.Invoke();

                // A finished wait always moves on to the next move. LOOP and YOYO keep the same
                // start and target, replaying or reversing the same move.
                if (_isWaiting)
                {
                    NextAnimation();
                }
                else if (loop == AnimationLoopType.LOOP)
                {
                    // reset in the same direction
                    _time = 0;
                }
                else if (loop == AnimationLoopType.YOYO)
                {
                    // swap direction
                    _yoyoBack = !_yoyoBack;

                    _time = 0;
                }
                else if (loop == AnimationLoopType.ONESHOT)
                {
                    // done
                    _isDone = true;
                }
                else
                {
                    // PINGPONG
                    NextAnimation();
                }
            }
        }

        protected void NextAnimation()
        {
            _time = 0;
            _value = GetValue();
            _start = _value;

            if (wait != AnimationWaitType.NONE)
            {
                // switch on waiting
                if (_isWaiting)
                {
                    // done waiting
                    _isWaiting = false;
                    PickRandom();
                }
                else
                {
                    // begin waiting
                    _isWaiting = true;
                    _target = _start;

                    if (wait == AnimationWaitType.RANGE)
                    {
                        _duration = Random.Range(waitMin, waitMax);
                    }
                    else if (wait == AnimationWaitType.FACTOR)
                    {
                        // Uses whatever _duration holds from the previous move, which is 0 on a
                        // fresh component when the first step is a wait.
                        _duration *= waitFactor;
                    }
                }
            }
            else
            {
                PickRandom();
            }

            // For an axis that is off, PickRandom leaves the target at 0. UpdateValue never writes
            // that axis, so the difference on it has no effect.
            _diff = _target - _start;
        }

        protected virtual void PickRandom()
        {
            _duration = Random.Range(durMin, durMax);

            _target = Vector3.zero;

            if (useX) _target.x = Random.Range(xMin, xMax);
            if (useY) _target.y = Random.Range(yMin, yMax);
            if (useZ) _target.z = Random.Range(zMin, zMax);
        }

        protected void UpdateValue()
        {
            float time = _time;

            if (loop == AnimationLoopType.YOYO)
            {
                if (_yoyoBack)
                {
                    // Counting time down from the end plays the move backwards. With a 2 second
                    // move at 0.5 seconds, the ease is read at 1.5.
                    time = _duration - time;
                }
            }

            // Gives the eased progress, 0 at the start and 1 at the end of the duration, which
            // scales the start-to-target difference on each axis.
            float value = DG.Tweening.Core.Easing.EaseManager.Evaluate(easeType, null, time, _duration, 0f, 0f);

            if (useX)
            {
                _value.x = _start.x + _diff.x * value;
            }

            if (useY)
            {
                _value.y = _start.y + _diff.y * value;
            }

            if (useZ)
            {
                _value.z = _start.z + _diff.z * value;
            }
        }
    }
}
