/*
 * On Start, drops the object to the global GroundHeight, clears its rotation, and reparents it
 * under the global Level Parent while keeping its world position.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace com.dravevik.crowcountry
{
	public class SetOnGround : MonoBehaviour
	{
		private void Start()
		{
			FsmFloat groundHeight = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmFloat("GroundHeight");
			FsmGameObject mainParentGameObject = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmGameObject("Level Parent");
			if (groundHeight != null) 
			{
				Vector3 p = transform.position;
				p.y = groundHeight.Value;
				transform.position = p;
			}
			// The rotation is reset even when no ground height is found.
			transform.rotation = Quaternion.identity;

			if (mainParentGameObject != null && mainParentGameObject.Value != null) 
			{
				transform.SetParent(mainParentGameObject.Value.transform, true);
			}
		}
	}
}
