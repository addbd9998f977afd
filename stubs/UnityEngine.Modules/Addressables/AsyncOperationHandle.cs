// Stand-in for UnityEngine.ResourceManagement.AsyncOperations' AsyncOperationHandle<TObject> (Unity Addressables), written for this project's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    // A value type over a shared load: default(...) is not valid.
    public struct AsyncOperationHandle<TObject>
    {
        internal readonly AddressableOperation operation;

        internal AsyncOperationHandle(AddressableOperation operation)
        {
            this.operation = operation;
        }

        public bool IsDone
        {
            get { return Live().IsDone; }
        }

        public TObject Result
        {
            get { return Live().Result is TObject result ? result : default(TObject); }
        }

        // Added after completion, the handler is called at once.
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                AsyncOperationHandle<TObject> self = this;
                Action<AsyncOperationHandle<TObject>> handler = value;
                Live().OnCompleted(handler, () => handler(self));
            }
            remove
            {
                Live().RemoveCompleted(value);
            }
        }

        public bool IsValid()
        {
            return operation != null && operation.ReferenceCount > 0;
        }

        public TObject WaitForCompletion()
        {
            Live().Complete();
            return Result;
        }

        private AddressableOperation Live()
        {
            if (!IsValid())
            {
                throw new Exception("Attempting to use an invalid operation handle");
            }
            return operation;
        }
    }

    // One load of one key, shared by every handle that loads the key while it is held.
    internal class AddressableOperation
    {
        private readonly List<KeyValuePair<Delegate, Action>> _completed = new List<KeyValuePair<Delegate, Action>>();
        private readonly Object _asset;

        public AddressableOperation(Object asset)
        {
            _asset = asset;
            ReferenceCount = 1;
            ModuleFrame.Later(Complete);
        }

        public int ReferenceCount { get; set; }
        public bool IsDone { get; private set; }
        public object Result { get; private set; }

        public void Complete()
        {
            if (IsDone)
            {
                return;
            }
            IsDone = true;
            // An operation made for a key with no registered asset still completes normally here,
            // with a null Result; Unity's Addressables instead fails the load with an invalid-key
            // exception.
            Result = _asset;
            KeyValuePair<Delegate, Action>[] handlers = _completed.ToArray();
            _completed.Clear();
            foreach (KeyValuePair<Delegate, Action> handler in handlers)
            {
                handler.Value();
            }
        }

        public void OnCompleted(Delegate handler, Action call)
        {
            if (IsDone)
            {
                call();
            }
            else
            {
                _completed.Add(new KeyValuePair<Delegate, Action>(handler, call));
            }
        }

        public void RemoveCompleted(Delegate handler)
        {
            int i = _completed.FindIndex(pair => Equals(pair.Key, handler));
            if (i >= 0)
            {
                _completed.RemoveAt(i);
            }
        }
    }
}
