/*
 * Attaches a click sound and a 10 ms vibration to the Button on the same object, or, if there is
 * none, to a Toggle's value change in either direction. The public enabled field hides
 * MonoBehaviour.enabled, so it mutes the feedback without disabling the component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL{
	
	public class ButtonClickSound : MonoBehaviour {
		
		
		
		private string ClickSound = "Button - Click";

		[HideInInspector]
		public bool enabled = true;

		private void Awake()
		{
			Button b = GetComponent<Button>();

			if( b )
			{
				b.onClick.AddListener(PlayOnCLick);
			}
			else
			{
			    Toggle t = GetComponent<Toggle>();
			    if( t )
			    {
			        t.onValueChanged.AddListener( ( bool param ) => { PlayOnCLick(); } );
			    }
			}
		}

		private void PlayOnCLick()
		{
			if(enabled)
			{
				AudioController.PlaySound(ClickSound);
				Vibration.Vibrate(10);
			}
		}
	}
}
