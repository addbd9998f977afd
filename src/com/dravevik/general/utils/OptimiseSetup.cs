/*
 * Empty component: it declares no fields and no behaviour.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    public class OptimiseSetup : MonoBehaviour {

    }
}
