using System;

namespace com.dravevik.general.promises
{
    /// <summary>
    /// A value that arrives later. Callbacks added before it arrives run when it is resolved, in
    /// the order they were added; callbacks added after run at once.
    /// </summary>
    public interface IPromise<T>
    {
        /// <summary>
        /// Runs the action with the value once it has arrived.
        /// </summary>
        void Then(Action<T> onResolved);

        /// <summary>
        /// Runs the function with the value once it has arrived; the promise it returns resolves
        /// the returned promise.
        /// </summary>
        IPromise<TConverted> Then<TConverted>(Func<T, IPromise<TConverted>> onResolved);

        /// <summary>
        /// Runs the action with the value once it has arrived, then passes the same value on to
        /// the returned promise.
        /// </summary>
        IPromise<T> ThenDo(Action<T> onResolved);
    }
}
