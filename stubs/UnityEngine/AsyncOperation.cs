// Stand-in for UnityEngine's AsyncOperation (Unity engine core), written for this project's scripts: the module that starts one finishes it.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        // stand-in only: the module finishes the operation; isDone turns true.
        internal void Finish()
        {
            isDone = true;
        }
    }
}
