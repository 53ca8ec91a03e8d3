using UnityEngine;

namespace OBTAVEL
{
    /// <summary> Loading indicator on the service canvas, shown while background processes run. </summary>
    public static class ProcessIndicator
    {
        private static GameObject indicator;

        public static void Show()
        {
            if (!indicator)
            {
                indicator = new GameObject("ProcessIndicator");
                indicator.AddComponent<RectTransform>().SetParent(ServiceContainer.canvas, false);
            }
            indicator.SetActive(true);
        }

        public static void Hide()
        {
            if (indicator)
                indicator.SetActive(false);
        }
    }
}
