using System;
using System.Collections;
using UnityEngine;

namespace com.dravevik.general.promises
{
    /// <summary>
    /// Runs coroutines for static code on one hidden object that survives scene loads. The object
    /// is made on first use, and made again if it has been destroyed.
    /// </summary>
    public static class StaticCoroutinableObject
    {
        private static Runner _runner;

        public static void StartACoroutine(IEnumerator routine)
        {
            GetRunner().StartCoroutine(routine);
        }

        /// <summary>
        /// Resolves (with null) once the time has passed.
        /// </summary>
        public static IPromise<UnityEngine.Object> WaitForSecondsAsPromise(float seconds)
        {
            Promise<UnityEngine.Object> promise = new Promise<UnityEngine.Object>();
            StartACoroutine(WaitForSecondsCo(seconds, promise));
            return promise;
        }

        /// <summary>
        /// Resolves (with null) at the end of a frame, frames ends of frame from now: 1 is the end
        /// of the current frame.
        /// </summary>
        public static IPromise<UnityEngine.Object> WaitForEndOfFrameAsPromise(int frames)
        {
            Promise<UnityEngine.Object> promise = new Promise<UnityEngine.Object>();
            StartACoroutine(WaitForEndOfFrameCo(frames, promise));
            return promise;
        }

        /// <summary>
        /// Resolves (with null) once the condition holds.
        /// </summary>
        public static IPromise<UnityEngine.Object> WaitUntilAsPromise(Func<bool> condition)
        {
            Promise<UnityEngine.Object> promise = new Promise<UnityEngine.Object>();
            StartACoroutine(WaitUntilCo(condition, promise));
            return promise;
        }

        private static Runner GetRunner()
        {
            if (_runner == null)
            {
                GameObject go = new GameObject("StaticCoroutinableObject");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<Runner>();
            }
            return _runner;
        }

        private static IEnumerator WaitForSecondsCo(float seconds, Promise<UnityEngine.Object> promise)
        {
            yield return new WaitForSeconds(seconds);
            promise.Resolve(null);
        }

        private static IEnumerator WaitForEndOfFrameCo(int frames, Promise<UnityEngine.Object> promise)
        {
            for (int i = 0; i < frames; i++)
            {
                yield return new WaitForEndOfFrame();
            }
            promise.Resolve(null);
        }

        private static IEnumerator WaitUntilCo(Func<bool> condition, Promise<UnityEngine.Object> promise)
        {
            yield return new WaitUntil(condition);
            promise.Resolve(null);
        }

        /// <summary>
        /// The component the coroutines run on.
        /// </summary>
        private class Runner : MonoBehaviour
        {
        }
    }
}
