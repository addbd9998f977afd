/*
 * Declares an empty MonoBehaviour with no behaviour of its own.
 */
using UnityEngine;

namespace com.dravevik.general.materials
{
	public class MaterialCombiner : MonoBehaviour
	{
	}
}
