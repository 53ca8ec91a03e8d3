/*
 * Computes banner ad sizes and on-screen placement in pixels by picking the reference device
 * profile whose aspect ratio is closest to the screen's. GetAdSizeForScreen takes the
 * long-over-short aspect, GetBannerProp chooses a BannerProp from the sorted table, and that
 * profile scales the requested AdSize to the actual screen. GetBannerTopLeftCorner then turns a
 * size and an AdPosition into a top-left corner, with y growing downward from the top edge.
 * GetBannerRect combines both into a rectangle for DrawBannerRectGUI, and it also changes the
 * global GUI.color as a side effect.
 */
using UnityEngine;
using System.Collections.Generic;

namespace OBTAVEL.ADS
{
	public static class AdUtils
	{
		/// <summary>
		/// Reference profile: a banner's measured pixel size on a device of known resolution, used
		/// to scale banner sizes for screens of similar aspect.
		/// </summary>
		private class BannerProp
		{
			public float aspect;
			public float banner_scale;
			public Vector2 resolution;

			public BannerProp( Vector2 banner_size, Vector2 resolution )
			{
				aspect = resolution.x / resolution.y;
				this.resolution = resolution;
				// Scale relative to a 320-unit-wide base banner; for example, a 640-wide
				// measurement gives 2.
				banner_scale = banner_size.x / 320f;
			}

			public float GetScreenScale( float width, float height )
			{
				// Compares the long sides only, so orientation does not matter; a 2560x1440 screen
				// against the 2048x1536 profile gives 2560 / 2048 = 1.25.
				return Mathf.Max( width, height ) / Mathf.Max( resolution.x, resolution.y );
			}

			public Vector2 GetAdSizeOnScreen( AdSize ad_size, float screen_width, float screen_height )
			{
				float screen_scale = GetScreenScale( screen_width, screen_height );
				float banner_scale_to_screen = banner_scale * screen_scale;
				if (ad_size == AdSize.Smart_banner)
				{
					// Smart banners span the full screen width, and their height is 40 base units
					// scaled; with a profile scale of 2 and a screen scale of 1.25, the height is
					// 100 px.
					return new Vector2( screen_width, 40f * banner_scale_to_screen );
				}
				else
				{
					// Other sizes multiply their base dimensions from ToVector2 by the combined
					// profile and screen scale.
					return ad_size.ToVector2() * banner_scale_to_screen;
				}
				
			}
		}

		/// <summary>
		/// Must stay in ascending aspect order (about 1.33, 1.67, 1.78, 2.0, 2.06), because
		/// GetBannerProp stops at the first entry whose aspect is not below the target.
		/// </summary>
		private static List<BannerProp> banner_aspects = new List<BannerProp>
		{
			new BannerProp( new Vector2( 640f, 100f ), new Vector2( 2048, 1536 ) ),//ipad retina
			new BannerProp( new Vector2( 480f, 75f ), new Vector2( 800, 480 ) ),//nexus 7
			new BannerProp( new Vector2( 960f, 150f ) * 1.1f, new Vector2( 1920f, 1080 ) ),//pixel2 XL
			new BannerProp( new Vector2( 640f, 100f ), new Vector2( 1280, 640 ) ),//samsung s4 mini
			new BannerProp( new Vector2( 480f, 75f ) * 1.1f, new Vector2( 1110, 540 ) ),//redmi4 pro
		};
		
		/// <summary>
		/// получить положение левого верхнего угла для баннера на текущем экране
		/// </summary>
		/// <returns>The banner top left corner.</returns>
		public static Vector2 GetBannerTopLeftCorner( this AdPosition ad_position, Vector2 ad_size_px )
		{
			// A position not handled by the switch leaves the corner at zero, which is the
			// top-left of the screen.
			Vector2 pos = Vector2.zero;

			switch( ad_position )
			{
				case AdPosition.Bottom_Centered:
					pos.y = Screen.height - ad_size_px.y;
					pos.x = Screen.width * 0.5f - ad_size_px.x * 0.5f;
					break;
				case AdPosition.Top_Centered:
					pos.y = 0;
					pos.x = Screen.width * 0.5f - ad_size_px.x * 0.5f;
					break;
				case AdPosition.Bottom_Left:
					pos.y = Screen.height - ad_size_px.y;
					pos.x = 0;
					break;
				case AdPosition.Bottom_Right:
					pos.y = Screen.height - ad_size_px.y;
					pos.x = Screen.width - ad_size_px.x;
					break;
				case AdPosition.Top_Left:
					pos.y = 0;
					pos.x = 0;
					break;
				case AdPosition.Top_Right:
					pos.y = 0;
					pos.x = Screen.width - ad_size_px.x;
					break;
				case AdPosition.Middle_Centered:
					pos.y = Screen.height * 0.5f - ad_size_px.y * 0.5f;
					pos.x = Screen.width * 0.5f - ad_size_px.x * 0.5f;
					break;
				case AdPosition.Middle_Left:
					pos.y = Screen.height * 0.5f - ad_size_px.y * 0.5f;
					pos.x = 0;
					break;
				case AdPosition.Middle_Right:
					pos.y = Screen.height * 0.5f - ad_size_px.y * 0.5f;
					pos.x = Screen.width - ad_size_px.x;
					break;
			}

			return pos;
		}
		
		/// <summary>
		/// Finds the first profile whose aspect is at least the target, then steps back one entry
		/// if the previous profile is strictly closer. For aspect 1.7 the loop stops at 1.778; 1.7
		/// − 1.667 = 0.033 is less than 0.078, so 1.667 is chosen. An aspect above every entry
		/// leaves i on the last profile, so null is returned only when the list is empty.
		/// </summary>
		private static BannerProp GetBannerProp( float aspect )
		{
			
			int i = -1;
			for ( int x = 0; x < banner_aspects.Count; x++ )
			{
				i = x;
				if ( aspect <= banner_aspects[i].aspect )
				{
					if ( i > 0 && aspect - banner_aspects[ i - 1 ].aspect < banner_aspects[i].aspect - aspect )
					{
						i--;
					}
					break;
				}
			}
			
			return i >= 0 ? banner_aspects[i] : null;
		}
		
		
		/// <summary>
		/// получить размер конкретного баннера для конкретного экрана 
		/// </summary>
		/// <param name="ad_size">Ad size.</param>
		/// <param name="screen_width">Screen width.</param>
		/// <param name="screen_height">Screen height.</param>
		public static Vector2 GetAdSizeForScreen( this AdSize ad_size, float screen_width, float screen_height  )
		{
			
			// Long side over short side, so the result is at least 1 in either orientation;
			// 1080x1920 gives about 1.778.
			float aspect = Mathf.Max( screen_width, screen_height ) / Mathf.Min( screen_width, screen_height );
			BannerProp ba = GetBannerProp( aspect );
			if (ba != null )
			{
				return ba.GetAdSizeOnScreen( ad_size, screen_width, screen_height );
			}
			
			// Zero size is returned only when no profile could be chosen.
			return Vector2.zero;
		}
		
		
		/// <summary>
		/// Получить искомый размер баннера для текущего устройства
		/// </summary>
		/// <returns>The banner size.</returns>
		/// <param name="ad_size">Ad size.</param>
		public static Vector2 GetAdSizeForCurrentScreen( this AdSize ad_size )
		{
			return GetAdSizeForScreen( ad_size, Screen.width, Screen.height );
		}
		
		/// <summary>
		/// функция для отладки - отображает прямоугольник с баннером на экране
		/// </summary>
		/// <param name="banner_size">Banner size.</param>
		/// <param name="banner_pos">Banner position rect.</param>
		/// <param name="color">Color.</param>
		/// <param name="label">Label.</param>
		public static void DrawBannerRectGUI( AdSize banner_size, AdPosition banner_pos, float aspect = 0, Color color = default(Color), string label = "" )
		{
			GUI.Button( GetBannerRect( banner_size, banner_pos, aspect, color ), label + banner_size.ToString() + "\nDebug content overlap at\n800x480 and 2960x1440 resolutions" );
		}
		
		public static Rect GetBannerRect( AdSize banner_size, AdPosition banner_pos, float aspect, Color color )
		{
			
			
			Vector2 sz = Vector2.zero;
			// Zero means the real screen's aspect is used; otherwise the profile is chosen by the
			// given aspect but still scaled against the real screen size.
			if ( aspect == 0 )
			{
				sz = banner_size.GetAdSizeForCurrentScreen();
			}
			else
			{
				BannerProp ba = GetBannerProp( aspect );
				if ( ba != null )
				{
					sz = ba.GetAdSizeOnScreen( banner_size, Screen.width, Screen.height );
				}
			}
			
			
			
			Vector2 pos = banner_pos.GetBannerTopLeftCorner( sz );
			
			
			
			// An unset colour parameter arrives as the default Color value and is replaced with
			// white.
			if ( color == default(Color) )
			{
				color = Color.white;
			}
			
			// GUI.color is global state, so this half-transparent tint also affects every later
			// GUI call until something resets it.
			color.a = 0.5f;
			GUI.color = color;
			
			return new Rect( pos.x, pos.y, sz.x, sz.y );
			
			
		}
		
		
	}


}
