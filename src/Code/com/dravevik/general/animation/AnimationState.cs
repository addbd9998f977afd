/*
 * Enables one animation from a list and disables the rest, choosing by the state of another
 * GameObject. Its active flag gives index 0 or 1, or its name "0" to "3" gives that index. The
 * state is checked again every LateUpdate. With onlyCheckOnNextAnimation it is checked only when
 * the current animation fires OnNextAnimation, so a switch waits for a move or wait to end.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Code.com.dravevik.general.animation
{
	public class AnimationState : MonoBehaviour
	{
		public List<AbstractAnimationScript> animations;
		public GameObject target;
		public StateType stateType;
		public bool onlyCheckOnNextAnimation = false;
		private int _currentState;

		void Start()
		{
			_currentState = GetStateFromTarget();
			SetState();

			if (onlyCheckOnNextAnimation && _currentState >= 0)
			{
				animations[_currentState].OnNextAnimation += CheckState;
			}
		}

		void LateUpdate()
		{
			if (!onlyCheckOnNextAnimation)
			{
				CheckState();
			}
		}

		void CheckState()
		{
			int newState = GetStateFromTarget();

			if (newState != _currentState)
			{
				if (onlyCheckOnNextAnimation && _currentState >= 0)
				{
					// The handler moves to the new animation, so only the running animation can
					// trigger a check.
					animations[_currentState].OnNextAnimation -= CheckState;
				}

				_currentState = newState;
				SetState();

				if (onlyCheckOnNextAnimation && _currentState >= 0)
				{
					animations[_currentState].OnNextAnimation += CheckState;
				}
			}
		}

		int GetStateFromTarget()
		{
			if (stateType == StateType.ACTIVE)
			{
				if (target.activeSelf)
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}
			else if (stateType == StateType.NAME)
			{
				string name = target.name;

				if (name == "0")
				{
					return 0;
				}
				else if (name == "1")
				{
					return 1;
				}
				else if (name == "2")
				{
					return 2;
				}
				else if (name == "3")
				{
					return 3;
				}

				// Any other name falls back to index 0.
				return 0;
			}

			return -1;
		}

		void SetState()
		{
			if (_currentState >= 0)
			{
				for (int i = 0; i < animations.Count; i++)
				{
					animations[i].enabled = (i == _currentState);
				}
			}
		}
	}
}
