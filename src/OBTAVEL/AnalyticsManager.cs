/*
 * Forwards each AnalyticsEvents value to two back ends: Google Analytics as a category and action
 * pair, and Unity Analytics as an event name with a parameter dictionary. LogEvent is the public
 * entry point; it appends GetGameMode to screen names, writes a debug line, then calls both
 * mapping methods. Both mappers drop the ad-click and error events. Non-error messages appear only
 * when OBTAVELSettings.settings.analytics_manager_debug is set, while errors are always logged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL{
	public static class AnalyticsManager
	{
		#region CONSTANTS
		
		private const int event_name_limit = 40;
		#endregion
		#region FUNCTIONS
		
		
		public static void LogEvent( AnalyticsEvents _event, string _message = "" )
		{
			if( _event == AnalyticsEvents.LogScreen ) _message += GetGameMode();
			LogMessage( "LogEvent ( " + _event + ", " + _message + " )" );
			LogGoogleAnalyticsEvent( _event, _message );
			LogUnityEvent( _event, _message );
		}
		
		public static string GetGameMode()
		{
			string game_mode = string.Empty;
			int last_session = 0;
			
			if( last_session > 0 )
			{
				game_mode = "_" + last_session;
			}
			
			return game_mode;
		}
		
		private static void LogGoogleAnalyticsEvent( AnalyticsEvents _event, string _message )
		{
			string category = null;
			string action = null;
			string label = string.Empty;
			int val = 0;
			// The position of the default label inside the switch does not matter in C#; unmatched
			// events use their own name as the category and the message as the action.
			switch( _event )
			{
				case AnalyticsEvents.LogScreen:
					GoogleAnalytics.LogScreen( _message );
					return;
				case AnalyticsEvents.BannerClicked:
				case AnalyticsEvents.InterstitialClicked:
				case AnalyticsEvents.NeatPlugError:
				case AnalyticsEvents.HomeAdsError:
					return;
				default :
					category = _event.ToString();
					action = _message;
					break;
				case AnalyticsEvents.StartApplication:
				case AnalyticsEvents.CloseApplication:
					category = _event.ToString();
					action = _event.ToString();
					break;
				case AnalyticsEvents.OpenPub:
					category = "Promo";
					action = "OpenURL " + PromoPlugin.ServiceUtils.GetPlatformName() + ": MoreGames";
					break;
				case AnalyticsEvents.OpenPromo:
					category = "Promo";
					action = "OpenURL " + PromoPlugin.ServiceUtils.GetPlatformName() + ": " + _message;
					break;
				case AnalyticsEvents.LevelComplete:
					category = "LevelComplete";
					action = _message;
					break;
			}
			// Both values must be non-empty, so a default-mapped or LevelComplete event with an
			// empty message logs an error instead of being sent.
			if( !string.IsNullOrEmpty( category ) && !string.IsNullOrEmpty( action ) )
			{
				GoogleAnalytics.LogEvent( category, action, label, val );
			}
			else
			{
				LogMessage( "LogGoogleAnalyticsEvent : not enough args", error : true );
			}
		}
		
		private static void LogUnityEvent( AnalyticsEvents _event, string _message )
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			string event_name = null;
			switch( _event )
			{
				case AnalyticsEvents.LogScreen:
					event_name = _event.ToString();
					dict.Add( "screen", _message );
					break;
				case AnalyticsEvents.BannerClicked:
				case AnalyticsEvents.InterstitialClicked:
				case AnalyticsEvents.NeatPlugError:
				case AnalyticsEvents.HomeAdsError:
					break;
				default :
					event_name = _event.ToString();
					dict.Add( "message", _message );
					break;
				case AnalyticsEvents.StartApplication:
				case AnalyticsEvents.CloseApplication:
					event_name = _event.ToString();
					break;
				case AnalyticsEvents.OpenPub:
					event_name = "Promo";
					dict.Add( "MoreGames " + PromoPlugin.ServiceUtils.GetPlatformName(), _message );
					break;
				case AnalyticsEvents.OpenPromo:
					event_name = "Promo";
					dict.Add( "OpenURL " + PromoPlugin.ServiceUtils.GetPlatformName(), _message );
					break;
				case AnalyticsEvents.LevelComplete:
					event_name = _event.ToString();
					// Expects "key:value;key:value". Pieces with no colon, or with the colon first
					// or last, are skipped; "score:12;mode:easy" yields score as 12f and mode as
					// "easy".
					string[] elements = _message.Split( ';' );
					foreach(string param_value in elements )
					{
						if(!string.IsNullOrEmpty( param_value ) )
						{
							int split_pos = param_value.IndexOf(':');
							if( split_pos > 0 && split_pos < param_value.Length - 1)
							{
								string param_key = param_value.Substring( 0, split_pos );
								string param_val = param_value.Substring(split_pos+1 );
								object value;
								float f_val = 0;
								int i_val = 0;
								// Float is tried first, so integer text is stored as a float.
								// float.TryParse without a culture argument uses the current
								// culture, so the accepted decimal separator depends on the device
								// locale.
								if( float.TryParse( param_val, out f_val ) )
								{
									value = f_val;
									LogMessage( event_name + " param " + param_key + " is float");
								}
								else if ( int.TryParse( param_val, out i_val ))
								{
									value = i_val;
									LogMessage( event_name + " param " + param_key + " is int");
								}
								else 
								{
									value = param_val;
									LogMessage( event_name + " param " + param_key + " is string");
								}

								// Dictionary.Add throws ArgumentException on a repeated key, so a
								// message that repeats a key fails here.
								dict.Add( param_key, value );
							}
						}
					}
					break;
			}
			// Ad-click and error events leave event_name null, so nothing is sent to Unity
			// Analytics for them.
			if( !string.IsNullOrEmpty( event_name ) )
			{
				UnityEngine.Analytics.Analytics.CustomEvent ( event_name, dict );
			}
			
			
			
		}
		
		
		
		
		
		
		
		
		
		
		
		private static void LogMessage( string message, bool error=false )
		{
			message = "AnalyticsManager :: " + message;
			if( error )
			{
				Debug.LogError( message );
			}
			else
			{
				if( OBTAVELSettings.settings.analytics_manager_debug )
					Debug.Log( message );
			}
		}
		#endregion
	}
}
