/*
 * Fills the required Text component with the localized string looked up by the alias enum's name.
 * It does this on every enable, so the label is refreshed each time the object is activated.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL.Localization
{
	[RequireComponent(typeof(Text))]
	public class LanguageText : MonoBehaviour
	{
		public AliasNames alias;

		public enum AliasNames
		{
			//Меню
			play_btn,
			disable_ads_btn,
			more_games_btn,
			rate_btn,
			game_label,
			exit_label,
			best_score,
			score,
			achievements,

			loc_complete,
			loc_achievements,
			loc_more_games,
			loc_supermarket,
			loc_aircontroller,
			loc_online_games,
			loc_luntik,
			loc_ivan,
			loc_soccer
		}

		void OnEnable()
		{
			GetComponent<Text>().text = LocalizationManager.GetString(alias.ToString());
		}
	}
}
