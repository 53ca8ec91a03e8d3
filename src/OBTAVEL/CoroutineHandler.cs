using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary> Runs coroutines for static code on a hidden agent that lives across scenes. </summary>
    public class CoroutineHandler : AgentObject<CoroutineHandler>
    {
        public static Coroutine Start(IEnumerator routine)
        {
            CheckAgent();
            return agent.StartCoroutine(routine);
        }

        public static void Stop(Coroutine routine)
        {
            if (routine != null && agent)
                agent.StopCoroutine(routine);
        }
    }
}
