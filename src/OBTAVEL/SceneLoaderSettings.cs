using System.Collections.Generic;
using OBTAVEL.ADS;

namespace OBTAVEL
{
	/// <summary>
	/// Статичные Настройки SceneLoader
	/// </summary>
	public static class SceneLoaderSettings
	{
		/// <summary>
		/// Совершать переход только, после того, как отобразилась полноэкранная реклама
		/// </summary>
		public static bool transition_after_ad = true;

		/// <summary>
		/// Defaults used when there is no one-shot override and no per-scene entry.
		/// </summary>
		public static AdPosition small_banner_default_pos = AdPosition.Bottom_Centered;
		public static AdPosition native_default_pos = AdPosition.Bottom_Centered;

		public static AdSize small_banner_default_size = AdSize.Standard_banner_320x50;
		/// <summary>
		/// The native banner uses a custom 320x80 size instead of a standard one.
		/// </summary>
		public static AdSize native_default_size = new AdSize(320, 80);

		/// <summary>
		/// Scenes missing from this dictionary get small_banner_default_pos.
		/// </summary>
		public static Dictionary<Scenes, AdPosition> small_banner_position_override = new Dictionary<Scenes, AdPosition>()
		{
			{Scenes.Jam,        AdPosition.Bottom_Left},	
			{Scenes.level4,     AdPosition.Bottom_Left},
			{Scenes.Eating,     AdPosition.Bottom_Right},
		};

		public static Dictionary<Scenes, AdPosition> native_position_override = new Dictionary<Scenes, AdPosition>()
		{};

		public static Dictionary<Scenes, AdSize> small_banner_size_override = new Dictionary<Scenes, AdSize>()
		{};

		public static Dictionary<Scenes, AdSize> native_size_override = new Dictionary<Scenes, AdSize>()
		{};

		/// <summary>
		/// Сцены, на которых НЕ показывается маленький баннер
		/// </summary>
		public static List<Scenes> not_allowed_small_banner = new List<Scenes>()
		{
			Scenes.OBTAVEL_Splash,
			Scenes.Push,
			Scenes.MainMenu,
			Scenes.RateMeScene,
            Scenes.Ekler
        };
        
        /// <summary>
        /// Сцены, на которых НЕ показывается большой баннер
        /// </summary>
        public static List<Scenes> not_allowed_interstitial = new List<Scenes>()
        {
            Scenes.OBTAVEL_Splash,
            Scenes.Push,
            Scenes.RateMeScene
        };

		/// <summary>
		/// Empty, so the native banner shows nowhere unless OverrideNativeSettings makes it
		/// visible.
		/// </summary>
		public static List<Scenes> native_allowed = new List<Scenes>()
		{};
       
        /// <summary>
        /// Сцены, на которых после перехода будет большой баннер А НЕ переход
        /// </summary>
        public static List<Scenes> home_ads_after_end = new List<Scenes>()
		{
			Scenes.level1,
			Scenes.stolblin
		};
	}
}
