/*
 * Makes Unity require a MeshFilter and MeshRenderer; no behaviour.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class MeshUnifier : MonoBehaviour {
        
    }
}
