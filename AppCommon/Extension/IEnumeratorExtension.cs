/*
 * Makes any IEnumerator awaitable by running it as a coroutine on a hidden runner object and
 * completing a task when it ends.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;

namespace Seldalia.AppCommon.Extension
{
    /// <summary>Lets a coroutine be awaited.</summary>
    public static class IEnumeratorExtension
    {
        private static CoroutineRunner runner;

        /// <summary>Runs the coroutine and completes when it ends.</summary>
        public static TaskAwaiter GetAwaiter(this IEnumerator routine)
        {
            // The runner is created on the first await and kept across scene loads, so a scene
            // change does not stop later coroutines.
            if (runner == null)
            {
                var runnerObject = new GameObject(nameof(CoroutineRunner));
                Object.DontDestroyOnLoad(runnerObject);
                runner = runnerObject.AddComponent<CoroutineRunner>();
            }

            var completion = new TaskCompletionSource<bool>();
            runner.StartCoroutine(RunToEnd(routine, completion));
            return ((Task)completion.Task).GetAwaiter();
        }

        private static IEnumerator RunToEnd(IEnumerator routine, TaskCompletionSource<bool> completion)
        {
            // Yielding the routine itself waits for the nested coroutine to finish before the task
            // completes.
            yield return routine;
            completion.SetResult(true);
        }

        private class CoroutineRunner : MonoBehaviour
        {
        }
    }
}
