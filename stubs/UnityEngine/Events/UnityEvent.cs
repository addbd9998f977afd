// Stand-in for UnityEngine.Events' UnityAction (Unity engine core), written for this project's scripts: kept so their `using UnityEngine.Events;` resolves.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
