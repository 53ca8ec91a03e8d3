/*
 * Initialises DOTween before the first scene loads, with tween recycling off, safe mode on,
 * verbose logging, and capacity for 200 tweeners and 10 sequences.
 */
using UnityEngine;

namespace OBTAVEL
{
    public static class DOTweenInit
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void InitDefault()
        {
            DG.Tweening.DOTween.Init(false, true, DG.Tweening.LogBehaviour.Verbose).SetCapacity(200,10);
        }
    }
}
