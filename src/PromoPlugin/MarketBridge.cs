/*
 * Builds a store link for an app alias by prefixing a URI scheme picked from the current platform.
 */
using UnityEngine;

namespace PromoPlugin {
	public static class MarketBridge {
	
		private const string android_makret_app_url = "market://details?id=";
		private const string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
		private const string wp_market_app_url = "ms-windows-store:navigate?appid=";

		public static string GetAppMarketURL(string app_alias) {

			// Platforms other than Android, iOS and WP8 leave this empty string as the result.
			string url = string.Empty;

			switch (ServiceUtils.GetPlatform ()) {
			case Platforms.Android:
				url = android_makret_app_url + app_alias;
				break;
			case Platforms.iOS:
				url = ios_market_app_url + app_alias;
				break;
			case Platforms.WP8:
				url = wp_market_app_url + app_alias;
				break;
			}

			return url;
		
		}




	}



}
