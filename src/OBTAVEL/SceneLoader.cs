/*
 * Runs every scene switch through one static pipeline. SwitchToScene hides banners and marks a
 * transition as busy, then either loads at once or fades the screen out first. Once the screen is
 * obscured, offers or an interstitial are shown, and the load coroutine waits for the interstitial
 * to close when settings require it. It then runs the registered loadables, loads the target scene
 * and fires callbacks. CompleteTransition re-applies ad settings for the new scene and clears the
 * busy flag, which lets the next switch through. SimulateTransition reuses the fade, interstitial
 * and loadable steps without changing scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OBTAVEL.ADS;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using OBTAVEL.Localization;
using Object = UnityEngine.Object;

namespace OBTAVEL
{
	/// <summary> Централизованное управление переключением сцен </summary>
	public static class SceneLoader
	{
		/// <summary>
		/// from is the scene active before loading; it is None when that scene's name could not be
		/// parsed into Scenes.
		/// </summary>
		public delegate void OnSceneLoadedDelegate(Scenes from, Scenes to);

		public enum TransitionMethod
		{
			/// <summary>
			/// Default is replaced in SwitchToScene by the configured transition_method. Tween
			/// fades out, loads and fades back in; None loads with no fade.
			/// </summary>
			Default = 0,
			Tween = 1,
			None = 2,
		}

		/// <summary>
		/// Raised after the load callback; exceptions thrown by handlers are logged, not
		/// propagated.
		/// </summary>
		public static event OnSceneLoadedDelegate OnSceneLoaded;
		/// <summary>
		/// Raised in ScreenObscured before audio streams are released and ads or offers are shown.
		/// </summary>
		public static event Action OnScreenObscured;
		/// <summary>
		/// Receives AsyncOperation progress during async loads, and the smoothed loadable progress
		/// from LoadResourcesAction.
		/// </summary>
		public static event Action<float> OnLoadProgressChange;

	#region Non-static data

		/// <summary>
		/// Read by the load coroutine only after the fade, so it must be set before the transition
		/// starts.
		/// </summary>
		private static Scenes _target_scene;
		/// <summary>
		/// Reset in SwitchToScene and set by InterstitialClosed; while transition_after_ad is on,
		/// the load coroutine waits on it.
		/// </summary>
		private static bool interstitial_closed = false; 	// Завершен показ полноэкранной рекламы
		/// <summary>
		/// Cleared only by CompleteTransition; until then SwitchToScene and SimulateTransition
		/// reject new requests.
		/// </summary>
		private static bool in_transition = false; 			// Идет процесс переключения между сценами
		/// <summary>
		/// Continuation of a simulated transition. It is run once and then nulled, so later
		/// InterstitialClosed calls do nothing with it.
		/// </summary>
		private static TweenCallback complete_simulate_transition = null;
		/// <summary>
		/// Drained and cleared by LoadResourcesAction, so each registered loadable runs during one
		/// transition only.
		/// </summary>
		private static List<ILoadable> loaddable_list = new List<ILoadable>();

		/// <summary> Переопределяет параметры сцены. Если null, то используются настройки сцены </summary>
		private static bool? override_banner_visible = null;
		private static bool? override_native_visible = null;
		/// <summary>
		/// Undefined position and null size mean no override, so the per-scene dictionary and then
		/// the default are used instead.
		/// </summary>
		private static AdPosition override_banner_pos = AdPosition.Undefined;
		private static AdPosition override_native_pos = AdPosition.Undefined;
		private static AdSize override_banner_size = null;
		private static AdSize override_native_size = null;

		#endregion

		#region Settings data

		/// <summary>
		/// Each property reads OBTAVELSettings on every access, so settings changes apply on next
		/// use.
		/// </summary>
		public static bool async_load { get  { return OBTAVELSettings.settings.async_load; } }
		public static Scenes[] splash_scenes { get { return OBTAVELSettings.settings.splash_scenes; } }
		public static Scenes first_scene { get { return OBTAVELSettings.settings.first_scene; } }
		public static Scenes push_scene { get { return OBTAVELSettings.settings.push_scene; } }
		public static float splash_duration { get { return OBTAVELSettings.settings.splash_duration; } }
		public static float transition_duration { get { return OBTAVELSettings.settings.transition_duration; } }
		public static TransitionMethod transition_method { get { return OBTAVELSettings.settings.transition_method; } }

		#endregion

		#region Methods

		/// <summary>
		/// Order matters here: the target is set before LoadSplash can start the splash coroutine,
		/// and the ad events are hooked up before any interstitial can fire.
		/// </summary>
		static SceneLoader()
		{
			SetTargetScene(first_scene);
			ManagerGoogle.OnInterstitialClosed += InterstitialClosed;
			ManagerGoogle.OnInterstitialShown += InterstitialShown;
			LoadSplash();
		}
		
#pragma warning disable

		/// <summary>
		/// Unity calls it before the first scene loads, and that call forces the static constructor
		/// to run at startup. It also joins OnApplicationQuit to the engine's quit event.
		/// </summary>
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void AwakeStatic()
		{
			Application.quitting += OnApplicationQuit;
		}

#pragma warning restore

		public static void LoadSplash()
		{
			// The splash runs only when the active scene is named InitScene; the start event is
			// logged in either case.
			if (GetStringCurrentScene() == "InitScene")
				CoroutineHandler.Start(SplashSequence());

			AnalyticsManager.LogEvent(AnalyticsEvents.StartApplication);
		}

		private static void ScreenObscured()
		{
			Scenes current_scene = GetCurrentScene();
			Scenes target_scene = GetTargetScene();

			if (OnScreenObscured != null)
				OnScreenObscured();
			
			AudioController.ReleaseStreams();

			// A shown offer replaces the interstitial, and InterstitialClosed is called at once so
			// the waiting load continues. Otherwise ShowBigBanner decides.
			if (OffersManager.ShowOffers(current_scene, target_scene))
				InterstitialClosed();
			else
				ShowBigBanner(current_scene);
		}
		private static void InterstitialShown()
		{
			// Уведомление, что полноэкранная реклама появилась
			
		}
		/// <summary>
		/// Called from the ad network's event and directly when no interstitial is shown. It also
		/// resumes a pending simulated transition.
		/// </summary>
		private static void InterstitialClosed()
		{
			interstitial_closed = true;
			CompleteSimulatingTransinion();
		}
		/// <summary>
		/// The final step of both real and simulated transitions. Ads are set for whichever scene
		/// is active at that point, and in_transition is cleared last.
		/// </summary>
		private static void CompleteTransition()
		{
			Scenes cur_scene = GetCurrentScene();
			RefreshBanner(cur_scene);
			RefreshNative(cur_scene);

			in_transition = false;
		}

		private static void OnApplicationQuit()
		{
			PlayerPrefs.Save();
			AnalyticsManager.LogEvent(AnalyticsEvents.CloseApplication);
		}

#region Get Scenes

		/// <summary>
		/// Scans every open scene, including additive ones, matching by name and isLoaded.
		/// </summary>
		public static bool IsSceneLoaded(string scene_name)
		{
			for (int i = 0; i < SceneManager.sceneCount; i++)
			{
				UnityEngine.SceneManagement.Scene scene = SceneManager.GetSceneAt(i);
				if (scene.name == scene_name && scene.isLoaded)
					return true;
			}
			return false;
		}

		public static bool IsSceneActive(string scene_name)
		{
			return (SceneManager.GetActiveScene().name.Equals(scene_name));
		}

		public static string GetStringCurrentScene()
		{
			return SceneManager.GetActiveScene().name;
		}

		public static Scenes GetCurrentScene()
		{
			try
			{
				// Any exception from parsing, such as a scene name missing from Scenes, yields
				// None.
				return Utils.ToEnum<Scenes>(GetStringCurrentScene());
			}
			catch
			{
				return Scenes.None;
			}
		}

		/// <summary> Получить сцену, которая была установлена через SetTargetScene </summary>
		public static Scenes GetTargetScene()
		{
			return _target_scene;
		}

		public static void SetTargetScene(Scenes scene)
		{
			_target_scene = scene;
		}
		
#endregion

		private static bool CanContinueTransition()
		{
			// Returns true at once when transition_after_ad is off; otherwise it waits until
			// InterstitialClosed has run.
			return !SceneLoaderSettings.transition_after_ad || interstitial_closed;
		}

		public static bool IsLoadingLevel()
		{
			return in_transition;
		}

		/// <summary> Переключить сцену </summary>
		public static void SwitchToScene(Scenes target_scene,
			TransitionMethod method = TransitionMethod.Default,
			float override_duration = -1,
			LoadSceneMode load_mode = LoadSceneMode.Single)
		{
			// Если мы уже переключаем сцены, отклоняем запрос
			if (IsLoadingLevel())
			{
			    Debug.LogError("SceneLoader: There is still a transition to the scene, so the next transition is impossible!");
				return;
			}

			if (target_scene == Scenes.None)
			{
				Debug.LogError("SceneLoader: Switch to None scene is impossible!");
				return;
			}

			SetTargetScene(target_scene);

			in_transition = true;
			// Clearing the flag here keeps an interstitial closed earlier from letting this load
			// skip its wait.
			interstitial_closed = false;
			HideBannerAds();

		    if (method == TransitionMethod.Default)
		        method = transition_method;

            // A negative override means use the settings value; for example -1 gives
            // transition_duration, while 0.5 gives 0.5.
            float duration = (override_duration < 0) ? transition_duration : override_duration;

			switch (method)
			{
				case TransitionMethod.None:
					// No fade: the screen counts as obscured immediately, and CompleteTransition
					// runs once the scene is active.
					LoadScene(load_mode, CompleteTransition);
					break;
				case TransitionMethod.Tween:
					// Fades out, loads, fades in, then calls CompleteTransition.
					TweenLoadScene(duration, load_mode);
					break;
			}
        }

		private static IEnumerator SplashSequence()
		{
			// Подождем 1 кадр, чтобы остальные скрипты проинциализировались
			yield return new WaitForEndOfFrame();
			// splash_duration counts from the switch request; each switch waits until the one
			// before it has finished, however long its fade and load take.
			for (int step = 0; step < splash_scenes.Length; ++step)
			{
				while (IsLoadingLevel()) yield return null;
				SwitchToScene(splash_scenes[step]);
				yield return new WaitForSeconds(splash_duration);
			}

			while (IsLoadingLevel()) yield return null;
			// After the last splash, waits for its transition to finish before going to
			// first_scene.
			SwitchToScene(first_scene);
		}

		private static void HideBannerAds()
		{
			// Both banners stay hidden until CompleteTransition calls RefreshBanner and
			// RefreshNative for the new scene.
			ManagerGoogle.HideSmallBanner(true);
			ManagerGoogle.HideNativeBanner(true);
		}

		private static void ShowBigBanner(Scenes current_scene)
		{
            // Для некоторых сцен, нельзя показывать большой рекламный баннер	
			bool show_interstitial = !SceneLoaderSettings.not_allowed_interstitial.Contains(GetCurrentScene());
        			
            if (show_interstitial)
			{
				// The flag passed is whether the scene being left is listed in home_ads_after_end.
				ManagerGoogle.ShowInterstitial(SceneLoaderSettings.home_ads_after_end.Contains(current_scene));
			}
			else
				InterstitialClosed();
		}

		/// <summary>
		/// Position and size are resolved from the one-transition override, then the per-scene
		/// dictionary, then the default. For example, Jam gives Bottom_Left, and an unlisted scene
		/// gives Bottom_Centered. Off mobile nothing is shown or hidden, but the overrides are
		/// still cleared.
		/// </summary>
		private static bool RefreshBanner(Scenes target_scene)
		{
			AdPosition pos;
			AdSize size;

			bool allowed = false;

			if (Utils.IsMobilePlatform())
			{
				// A non-null visibility override takes precedence over the exclusion list.
				allowed = override_banner_visible ?? !SceneLoaderSettings.not_allowed_small_banner.Contains(target_scene);

				if (allowed)
				{
					if (override_banner_pos != AdPosition.Undefined)
						pos = override_banner_pos;
					else if (!SceneLoaderSettings.small_banner_position_override.TryGetValue(target_scene, out pos))
						pos = SceneLoaderSettings.small_banner_default_pos;

					if (override_banner_size != null)
						size = override_banner_size;
					else if (!SceneLoaderSettings.small_banner_size_override.TryGetValue(target_scene, out size))
						size = SceneLoaderSettings.small_banner_default_size;

					ManagerGoogle.RefreshSmallBanner(pos, size);
					ManagerGoogle.ShowSmallBanner();
				}
				else
					ManagerGoogle.HideSmallBanner(true);
			}

			// Отменяем переопределение настроек баннера, т.к. они сбросились назад на сцену
			OverrideBannerSettings();
			return allowed;
		}

		private static bool RefreshNative(Scenes target_scene)
		{
			AdPosition pos;
			AdSize size;

			bool allowed = false;

			if (Utils.IsMobilePlatform())
			{
				// Native ads are opt-in: unless overridden, a scene must be listed in
				// native_allowed.
				allowed = override_native_visible ?? SceneLoaderSettings.native_allowed.Contains(target_scene);

				if (allowed)
				{
					if (override_native_pos != AdPosition.Undefined)
						pos = override_native_pos;
					else if (!SceneLoaderSettings.native_position_override.TryGetValue(target_scene, out pos))
						pos = SceneLoaderSettings.native_default_pos;

					if (override_native_size != null)
						size = override_native_size;
					else if (!SceneLoaderSettings.native_size_override.TryGetValue(target_scene, out size))
						size = SceneLoaderSettings.native_default_size;

					ManagerGoogle.RefreshNativeBanner(pos, size);
					ManagerGoogle.ShowNativeBanner();
				}
				else
					ManagerGoogle.HideNativeBanner(true);
			}

			// Отменяем переопределение настроек баннера, т.к. они сбросились назад на сцену
			OverrideNativeSettings();
			return allowed;
		}

		/// <summary>
		/// Переопределяет параметры баннера на один переход. Если не было переопределено и какой-либо параметр null, то используются значения по умолчанию
		/// </summary>
		public static void OverrideBannerSettings(bool? visible = null, AdPosition pos = AdPosition.Undefined, AdSize size = null)
		{
			// Calling with no arguments clears every override. RefreshBanner does this after each
			// use, so an override set before a switch affects only the next CompleteTransition.
			override_banner_visible = visible;
			override_banner_pos = pos;
			override_banner_size = size;
		}

		/// <summary>
		/// Переопределяет параметры баннера на один переход. Если не было переопределено и какой-либо параметр null, то используются значения по умолчанию
		/// </summary>
		public static void OverrideNativeSettings(bool? visible = null, AdPosition pos = AdPosition.Undefined, AdSize size = null)
		{
			override_native_visible = visible;
			override_native_pos = pos;
			override_native_size = size;
		}

#region Tranistion

		/// <summary>
		/// Имитрировать переход так, как будто бы мы сменили сцену + показ полноэкранной рекламы
		/// </summary>
		/// <param name="on_screen_obscured">Выполнить после того, как экран потемнел. Полезно, т.к. можно на экран что-то отрендерить, чтобы переход был незаметен</param>
		/// <param name="show_interstitial">Показывать полноэкранную рекламу или нет</param>
		/// <param name="override_duration">Переопределяет длительность по умолчанию</param>
		public static void SimulateTransition(TweenCallback on_screen_obscured, bool show_interstitial = true, float override_duration = -1)
		{
			if (!IsLoadingLevel())
			{
				in_transition = true;
				HideBannerAds();
				float duration = (override_duration < 0) ? transition_duration : override_duration;
                // Deferred until the fade-out ends and, when show_interstitial is set, until the
                // interstitial closes.
                complete_simulate_transition = () =>
				{
					if (on_screen_obscured != null)
						on_screen_obscured();
					CoroutineHandler.Start(SimulatingLoadResources(duration));
				};

				// With an interstitial, the closed event resumes via InterstitialClosed; without
				// one, the continuation runs straight after the fade.
				Action interstitial_closed_action = show_interstitial ? new Action(ManagerGoogle.ShowInterstitial) : CompleteSimulatingTransinion;

				ServiceFade.SceneTransition(open: false, callback: interstitial_closed_action, fadeTime: duration);
			}
			else
				Debug.LogError("SceneLoader: There is still a transition to the scene, so the next transition is impossible!");
		}

		/// <summary>
		/// Runs the pending continuation once; the null check makes calls during real transitions a
		/// no-op.
		/// </summary>
		private static void CompleteSimulatingTransinion()
		{
			if (complete_simulate_transition != null)
			{
				complete_simulate_transition();
				complete_simulate_transition = null;
			}
		}

		private static void TweenLoadScene(float duration, LoadSceneMode load_mode)
		{
			ServiceFade.SceneTransition(open: false, callback: () => TweenCompleteTransition(duration, load_mode), fadeTime: duration);
		}

		private static void TweenCompleteTransition(float duration, LoadSceneMode load_mode)
		{
			// Fades in only after the scene is loaded; CompleteTransition runs when the fade-in
			// ends.
			LoadScene(load_mode, () => ServiceFade.SceneTransition(open: true, callback: CompleteTransition, fadeTime: duration));
		}

		/// <summary>
		/// Запускает анимацию. И после окончания, вызывает коллбек
		/// </summary>
		/// <param name="callback">Вызывается в самом конце</param>
		/// <param name="fadeTime">Длительность анимации</param>
		[Obsolete("Moved to ServiceFade.")]
		public static void SceneTransition(bool open, Action callback, CanvasGroup fade_image, float fadeTime, bool use_tween = false)
		{
			ServiceFade.SceneTransition(open, callback, fade_image, fadeTime, use_tween);
		}

#endregion

		/// <summary>
		/// ScreenObscured runs first so offers or the interstitial start before the coroutine
		/// begins waiting on them.
		/// </summary>
		private static void LoadScene(LoadSceneMode load_mode, Action load_complete_callback = null)
		{
			ScreenObscured();
			CoroutineHandler.Start(SceneTransitionAction(load_mode, load_complete_callback));
		}

		private static IEnumerator SceneTransitionAction(LoadSceneMode load_mode, Action callback)
		{
			// Пока не доступна реклама. Ожидаем
			while (!CanContinueTransition())
				yield return null;

			// Загружаем перед-переход ресурсы
			yield return LoadResourcesAction();

            // The current scene is captured before loading so OnSceneLoaded receives the scene
            // being left.
            Scenes current_level = GetCurrentScene();
		    Scenes target_level = GetTargetScene();

            // The enum name is used as the scene name, so each Scenes member must match a scene in
            // the build.
            string level = target_level.ToString();

			if (async_load)
			{
				AsyncOperation a_op = SceneManager.LoadSceneAsync(level, load_mode);

				while (!a_op.isDone)
				{
					UpdateLoadProgress(a_op.progress);
					yield return null;
				}
			}
			else
				SceneManager.LoadScene(level, load_mode);

			// SceneManager.LoadScene finishes on a later frame, so the callback waits until the
			// target scene is active, or, added to the others, loaded.
			while (!(load_mode == LoadSceneMode.Additive ? IsSceneLoaded(level) : IsSceneActive(level)))
				yield return null;

			AnalyticsManager.LogEvent(AnalyticsEvents.LogScreen, level);

			// The callback runs before OnSceneLoaded, so CompleteTransition or the fade-in starts
			// first.
			if (callback != null)
				callback();

			if (OnSceneLoaded != null)
			{
                try
                {
                    OnSceneLoaded(current_level, target_level);
                }
                catch (Exception e)
                {
                    Debug.LogError("Exception occurred while executing OnSceneLoaded(): " + e.Message);
                }
			}
		}

		private static void UpdateLoadProgress(float percent)
		{
			if (OnLoadProgressChange != null)
				OnLoadProgressChange(percent);
		}

#region Loaddable

		/// <summary>
		/// Duplicates by identifier are ignored, and the first registration wins.
		/// </summary>
		public static void AddLoadable(ILoadable loadable)
		{
			// Не добавляем объект, если объект с таким же идентификатором уже есть в списке
			for (int obj = 0; obj < loaddable_list.Count; ++obj)
			{
				if (loaddable_list[obj].identifier == loadable.identifier)
					return;
			}
			loaddable_list.Add(loadable);
		}

		public static void RemoveLoadable(ILoadable loadable)
		{
			// Removes by reference without calling Dispose, unlike the identifier overload.
			loaddable_list.Remove(loadable);
		}

		public static void RemoveLoadable(string identifier)
		{
			// Null or empty identifiers are ignored, and only the first match is disposed and
			// removed.
			if (string.IsNullOrEmpty(identifier))
				return;

			for (int obj = 0; obj < loaddable_list.Count; ++obj)
			{
				if (identifier == loaddable_list[obj].identifier)
				{
					loaddable_list[obj].Dispose();
					loaddable_list.RemoveAt(obj);
					break;
				}
			}
		}

		private static IEnumerator SimulatingLoadResources(float duration)
		{
			yield return LoadResourcesAction();
			// Fades back in after all loadables finish, ending in CompleteTransition.
			ServiceFade.SceneTransition(true, CompleteTransition, duration);
		}

		/// <summary>
		/// Each loadable gets an equal share of the bar. For example, with 4 loadables, the third
		/// starts at 0.5, and at 40% its target is 0.5 + 0.4/4 = 0.6. The shown value moves toward
		/// it by at most Time.deltaTime per step, starting from 0.01. Each item a loadable yields
		/// is passed on as a yield instruction.
		/// </summary>
		private static IEnumerator LoadResourcesAction()
		{
			if (loaddable_list.Count > 0)
			{
                float load_percent = 1.0f/100.0f;
			    UpdateLoadProgress(load_percent);
				for (int part = 0; part < loaddable_list.Count; ++part)
				{
					ILoadable temp_loadable = loaddable_list[part];
					float done_percent = part * (1f / loaddable_list.Count);
					foreach (var one_part in temp_loadable)
					{
						float next_percent = done_percent + (temp_loadable.progress / loaddable_list.Count);
						load_percent = Mathf.MoveTowards(load_percent, next_percent, Time.deltaTime);
						UpdateLoadProgress(load_percent);
						yield return one_part;
					}
				}
				ServiceMessage.Hide();
				loaddable_list.Clear();
			}
		}
#endregion

		#endregion
	}
}
