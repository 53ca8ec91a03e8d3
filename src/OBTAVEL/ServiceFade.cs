using System;
using DG.Tweening;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Full-screen fade on the service canvas. open:false darkens the screen, open:true clears it; the
    /// callback runs when the fade ends, also for a zero duration.
    /// </summary>
    public static class ServiceFade
    {
        private static CanvasGroup fade;

        public static void SceneTransition(bool open, Action callback, float fadeTime)
        {
            if (!fade)
            {
                GameObject go = new GameObject("ServiceFade");
                go.AddComponent<RectTransform>().SetParent(ServiceContainer.canvas, false);
                fade = go.AddComponent<CanvasGroup>();
                fade.alpha = 0;
            }
            SceneTransition(open, callback, fade, fadeTime, true);
        }

        public static void SceneTransition(bool open, Action callback, CanvasGroup fade_image, float fadeTime, bool use_tween)
        {
            float target = open ? 0 : 1;
            // The fade blocks input until the screen is clear again.
            fade_image.blocksRaycasts = true;
            if (!use_tween)
                fade_image.alpha = target;
            DOTween.To(() => fade_image.alpha, alpha => fade_image.alpha = alpha, target, use_tween ? fadeTime : 0).SetEase(Ease.Linear).OnComplete(() =>
            {
                fade_image.blocksRaycasts = !open;
                if (callback != null)
                    callback();
            });
        }
    }
}
