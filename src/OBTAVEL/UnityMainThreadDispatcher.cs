/*
 * Lets code on any thread hand work to Unity's main thread. Enqueue adds a coroutine, or an action
 * wrapped as one, to a shared static queue under a lock. Each frame, Update drains the whole queue
 * and starts every item as a coroutine on the agent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL
{
    public class UnityMainThreadDispatcher : AgentObject<UnityMainThreadDispatcher>
    {
        /// <summary>
        /// The queue is static, so all callers and any instance share it. The queue object itself
        /// serves as the lock.
        /// </summary>
        private static Queue<IEnumerator> _executionQueue = new Queue<IEnumerator>();

        /// <summary>
        /// Locked queue check & start coroutine
        /// </summary>
        public void Update()
        {
            lock (_executionQueue)
            {
                while (_executionQueue.Count > 0)
                {
                    // StartCoroutine runs each item up to its first yield while the lock is held.
                    // The lock is re-entrant, so items queued during that run are started in the
                    // same loop.
                    StartCoroutine(_executionQueue.Dequeue());
                }
            }
        }

        /// <summary>
        /// Locked enqueue
        /// </summary>
        public static void Enqueue(IEnumerator action)
        {
            CheckAgent();
            lock (_executionQueue)
            {
                _executionQueue.Enqueue(action);
            }
        }

        /// <summary>
        /// Locked enqueue
        /// </summary>
        public static void Enqueue(Action action)
        {
            Enqueue(ActionWrapper(action));
        }

        private static IEnumerator ActionWrapper(Action a)
        {
            // The action runs during the StartCoroutine call in Update. The yield then lets the
            // coroutine end on the next frame.
            a();
            yield return null;
        }
    }
}
