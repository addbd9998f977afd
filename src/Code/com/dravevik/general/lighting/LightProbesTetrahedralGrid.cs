/*
 * Requires a LightProbeGroup on the same GameObject and adds no behaviour of its own.
 */
using UnityEngine;


namespace Code.com.dravevik.general.lighting
{
    [RequireComponent(typeof(LightProbeGroup))]
    public class LightProbesTetrahedralGrid : MonoBehaviour
    {
    }
}
