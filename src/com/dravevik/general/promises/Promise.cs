using System;
using System.Collections.Generic;

namespace com.dravevik.general.promises
{
    /// <summary>
    /// A promise resolved by whoever created it. Only the first Resolve counts.
    /// </summary>
    public class Promise<T> : IPromise<T>
    {
        private bool _isResolved;
        private T _value;
        private List<Action<T>> _callbacks = new List<Action<T>>();

        /// <summary>
        /// A promise that already holds the value.
        /// </summary>
        public static IPromise<T> Resolved(T value)
        {
            Promise<T> promise = new Promise<T>();
            promise.Resolve(value);
            return promise;
        }

        /// <summary>
        /// Resolves once every promise has, with their values in the order of the promises (as an
        /// array). With no promises it resolves at once with an empty array.
        /// </summary>
        public static IPromise<IEnumerable<T>> All(IEnumerable<IPromise<T>> promises)
        {
            List<IPromise<T>> list = promises == null ? new List<IPromise<T>>() : new List<IPromise<T>>(promises);
            Promise<IEnumerable<T>> all = new Promise<IEnumerable<T>>();
            T[] results = new T[list.Count];
            int remaining = list.Count;

            if (remaining == 0)
            {
                all.Resolve(results);
                return all;
            }

            for (int i = 0; i < list.Count; i++)
            {
                int index = i;
                Action<T> store = value =>
                {
                    results[index] = value;
                    remaining--;
                    if (remaining == 0)
                    {
                        all.Resolve(results);
                    }
                };

                // A missing promise counts as resolved with the default value.
                if (list[i] == null)
                {
                    store(default(T));
                }
                else
                {
                    list[i].Then(store);
                }
            }

            return all;
        }

        public static IPromise<IEnumerable<T>> All(params IPromise<T>[] promises)
        {
            return All((IEnumerable<IPromise<T>>) promises);
        }

        /// <summary>
        /// Gives the promise its value and runs the waiting callbacks. Later calls are ignored.
        /// </summary>
        public void Resolve(T value)
        {
            if (_isResolved)
            {
                return;
            }

            _isResolved = true;
            _value = value;

            List<Action<T>> callbacks = _callbacks;
            _callbacks = null;
            for (int i = 0; i < callbacks.Count; i++)
            {
                callbacks[i](value);
            }
        }

        public void Then(Action<T> onResolved)
        {
            AddCallback(onResolved);
        }

        public IPromise<TConverted> Then<TConverted>(Func<T, IPromise<TConverted>> onResolved)
        {
            Promise<TConverted> next = new Promise<TConverted>();
            AddCallback(value =>
            {
                IPromise<TConverted> converted = onResolved(value);
                if (converted == null)
                {
                    next.Resolve(default(TConverted));
                }
                else
                {
                    converted.Then(next.Resolve);
                }
            });
            return next;
        }

        public IPromise<T> ThenDo(Action<T> onResolved)
        {
            Promise<T> next = new Promise<T>();
            AddCallback(value =>
            {
                onResolved(value);
                next.Resolve(value);
            });
            return next;
        }

        private void AddCallback(Action<T> callback)
        {
            if (callback == null)
            {
                return;
            }

            if (_isResolved)
            {
                callback(_value);
            }
            else
            {
                _callbacks.Add(callback);
            }
        }
    }
}
