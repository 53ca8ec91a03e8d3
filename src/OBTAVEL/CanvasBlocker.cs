	/*
	 * Reports through static events when a blocking object becomes active (true) or inactive
	 * (false) and when it is clicked. Because the events are static, every instance raises them to
	 * the same set of subscribers.
	 */
	using UnityEngine;
	using UnityEngine.EventSystems;
	
	namespace OBTAVEL
	{
		public class CanvasBlocker : MonoBehaviour, IPointerClickHandler
		{
			public static event Callback OnCanvasLocked;
			public static event ActionCallback OnClick;
			
			public delegate void Callback(bool locked);
			public delegate void ActionCallback();
			
			private void OnEnable () 
			{
				if(OnCanvasLocked!=null)
					OnCanvasLocked.Invoke(true);
			}
			private void OnDisable () 
			{
				if(OnCanvasLocked!=null)
					OnCanvasLocked.Invoke(false);
			}

			private void Action () 
			{
				if( OnClick != null )
					OnClick.Invoke();
			}
			
			public void OnPointerClick(PointerEventData eventData)
			{
				Action();
			}
			
		}
	}
