/*
 * UI toggle bound to one of three GameSettings switches: each time it is enabled it loads the
 * stored state into the toggle, and user changes are written back. The toggle state is inverted,
 * so checked means the feature is off.
 */
namespace OBTAVEL
{
	public class AudioToggle : ToggleButton {

		public enum Toggles{Music, Sounds, Vibro}

		public Toggles ToggleType;

		private bool active = false;
		protected override void Awake()
		{
			base.Awake();
			// A Music toggle deactivates its own GameObject as soon as it wakes.
			if(ToggleType == Toggles.Music)
				this.gameObject.SetActive(false);
		}

		void OnEnable()
		{
			SetValues();
		}

		void SetValues()
		{
			// active stays false while SetToggle runs, so any OnValueChanged raised during that
			// call does not write the value back to GameSettings.
			active = false;
			
			bool p = false;

            switch( ToggleType )
            {
				case Toggles.Music:
        	        p = !GameSettings.IsMusicEnabled();
					break;
				case Toggles.Sounds:
			        p = !GameSettings.IsSoundsEnabled();
					break;
		        case Toggles.Vibro:
			        p = !GameSettings.IsVibroEnabled();
					break;
			}
			
			SetToggle( p );
			
			active = true;
		}

		protected override void OnValueChanged ( bool param )
		{
			if(active)
			{
                switch( ToggleType )
                {
					case Toggles.Music:
                        // Inverted mapping: param true disables the setting.
                        GameSettings.EnableMusic(!param);
				        break;
				    case Toggles.Sounds:
                        GameSettings.EnableSounds(!param);
				        break;
				    case Toggles.Vibro:
                        GameSettings.EnableVibro(!param);
					    break;
				}
			}
		}
	}
}
