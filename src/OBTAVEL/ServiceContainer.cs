/*
 * Lazily builds one root GameObject that survives scene loads and hosts service components and
 * prefabs, along with an EventSystem child and an overlay canvas for service UI. Both properties
 * and every add or instantiate method call CheckContainer or CheckCanvas first. Because Unity's
 * object truth test treats destroyed objects as false, a destroyed container or canvas is rebuilt
 * on the next call. The canvas is parented under the container, which is why CheckCanvas calls
 * CheckContainer first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace OBTAVEL
{
    public static class ServiceContainer
    {
        private static GameObject container;
        public static GameObject gameObject{ get { CheckContainer(); return container; } }

        private static RectTransform canvas_container;
        public static RectTransform canvas { get{ CheckCanvas(); return canvas_container; } }

        public static T AddComponent<T>() where T : MonoBehaviour
        {
            CheckContainer();
            return container.AddComponent<T>();
        }

        public static T AddComponentUI<T>() where T : MonoBehaviour
        {
            CheckCanvas();
            return canvas_container.gameObject.AddComponent<T>();
        }

        public static GameObject Instantiate( GameObject prefab )
        {
            CheckContainer();
            // Passing false for worldPositionStays keeps the prefab's local transform under the
            // container.
            GameObject go = Object.Instantiate( prefab, container.transform, false );
            return go;
        }
        
        public static GameObject InstantiateUI( GameObject prefab, bool add_beginning = false )
        {
            CheckCanvas();
            GameObject go = Object.Instantiate( prefab, canvas_container, false );
            RectTransform t = go.GetComponent< RectTransform >();
            // The instance keeps the prefab's anchored position inside the service canvas.
            t.anchoredPosition = prefab.GetComponent<RectTransform>().anchoredPosition;

            if( add_beginning )
            {
                // Moving the instance to the first sibling draws it behind other UI on the service
                // canvas.
                t.SetAsFirstSibling();
            }

            return go;
        }

        private static void CheckContainer()
        {
            if( !container )
            {
                container = new GameObject( "ServiceContainer" );
                Object.DontDestroyOnLoad( container );
                
                // Each newly built container gets its own EventSystem, and forceModuleActive keeps
                // the input module active.
                GameObject EventSystem = new GameObject( "EventSystem", typeof( UnityEngine.EventSystems.EventSystem ) );
                EventSystem.GetComponent<Transform>().SetParent( container.transform, false );
                StandaloneInputModule input_module = EventSystem.AddComponent<StandaloneInputModule>();
                input_module.forceModuleActive = true;
            }
        }
        
        private static void CheckCanvas()
        {
            CheckContainer();
            
            if( !canvas_container )
            {
                GameObject canvas_go = new GameObject( "ServiceCanvas" );
                canvas_container = canvas_go.AddComponent<RectTransform>();
                canvas_container.SetParent( container.transform, false );

                Canvas canvas = canvas_go.AddComponent<Canvas>();
                canvas.renderMode = RenderMode.ScreenSpaceOverlay;
                // A sorting order of 32767 places service UI above overlay canvases that use lower
                // sorting orders.
                canvas.sortingOrder = short.MaxValue;
                
                CanvasScaler scaler = canvas_go.AddComponent<CanvasScaler>();
                // No reference resolution or match value is set here, so the CanvasScaler defaults
                // apply.
                scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;

                // The GraphicRaycaster lets UI on this canvas receive pointer events through the
                // EventSystem.
                canvas_go.AddComponent<GraphicRaycaster>();
            }
        }
    }
}
