/*
 * An empty MonoBehaviour used as a base class, here by AbstractAnimationScript.
 */
using UnityEngine;

namespace com.dravevik.playmaker
{
    public class AbstractPMReplacement : MonoBehaviour
    {
    }
}
