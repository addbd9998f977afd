/*
 * Holds serialized pairs of a mesh to find and its replacement, each with a maxScale defaulting to
 * -1, plus a flag. No behaviour is here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.utils{
	[System.Serializable]
	public class ReplacePair {
		public Mesh toFind;
		public Mesh toReplaceWith;
		public float maxScale = -1;
	}

	public class ReplaceMeshPrimatives : MonoBehaviour {
		public List<ReplacePair> replacePairs;
		public bool proBuilderize = true;
	}
}
