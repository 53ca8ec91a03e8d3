/*
 * Checks SceneLoader transitions, which fade, show an interstitial, load the scene, refresh the
 * banners and raise events in a fixed order, and which refuse an invalid or overlapping switch.
 * They also cover the hooks that can hold or change a switch: LoadableObject preloads,
 * BackgroundProcess jobs and OffersManager offers. CountedLoad, Offer and Seconds are small
 * helpers that make these hooks observable. Static event handlers and callbacks that a test
 * replaces are restored in finally blocks, because the loader is shared by every test in the
 * collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OBTAVEL;
using OBTAVEL.ADS;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class SceneLoaderTests : GameTest
    {
        /// <summary>
        /// Counts how often its load coroutine runs and logs "[test] loading" plus its id, so the
        /// run can be ordered against the "[scene]" lines; the three yields spread the load over
        /// three frames.
        /// </summary>
        sealed class CountedLoad : LoadableObject
        {
            public int runs;
            public CountedLoad(string id) : base(id) { }
            /// <summary>
            /// Exposes the protected IsActiveScene check to the test.
            /// </summary>
            public bool IsActive(Scenes scene) => IsActiveScene(scene);

            protected override IEnumerator GetInstruction()
            {
                runs++;
                Engine.Log("[test] loading " + identifier);
                for (int i = 0; i < 3; i++) yield return null;
            }
        }

        /// <summary>
        /// The empty and shows fields decide the answers, and asked counts the TryShow calls.
        /// </summary>
        sealed class Offer : OffersManager.IOffer
        {
            public bool empty, shows;
            public int asked;
            public bool IsEmpty() => empty;
            public bool TryShow(Scenes current_scene, Scenes target_scene) { asked++; return shows; }
        }

        /// <summary>
        /// A coroutine that lasts the given number of seconds, used as a background job.
        /// </summary>
        static IEnumerator Seconds(float seconds)
        {
            yield return new WaitForSeconds(seconds);
        }

        [Fact]
        public void SwitchFadesShowsTheAdLoadsAndRefreshesTheBanners()
        {
            SwitchTo(Scenes.main);
            List<string> events = new List<string>();
            SceneLoader.OnSceneLoadedDelegate loaded = (from, to) => events.Add("loaded " + from + " " + to);
            // Logs the fade's alpha at the moment the screen counts as obscured.
            Action obscured = () => events.Add("obscured " + ServiceContainer.canvas.GetComponentInChildren<CanvasGroup>().alpha);
            SceneLoader.OnSceneLoaded += loaded;
            SceneLoader.OnScreenObscured += obscured;
            try
            {
                SceneLoader.SwitchToScene(Scenes.Jam);
                // The switch counts as loading as soon as it is requested.
                Assert.True(SceneLoader.IsLoadingLevel());
                Host.Wait(2);
            }
            finally
            {
                SceneLoader.OnSceneLoaded -= loaded;
                SceneLoader.OnScreenObscured -= obscured;
            }
            // The screen is fully faded in (alpha 1) before the scene-loaded event fires.
            Assert.Equal(new[] { "obscured 1", "loaded main Jam" }, events);
            Assert.False(SceneLoader.IsLoadingLevel());
            // After the switch the fade is fully clear again.
            Assert.Equal(0, ServiceContainer.canvas.GetComponentInChildren<CanvasGroup>().alpha);
            // Only the ad, scene and screen-analytics lines, in the order they were logged.
            List<string> lines = Since().Where(l => l.StartsWith("[ads]") || l.StartsWith("[scene]") || l.Contains("GA screen")).ToList();
            // Banners are hidden and the interstitial is shown before the scene loads. After the
            // screen event, the small banner is refreshed at the bottom left at 320x50 and shown,
            // and the native banner is hidden again.
            Assert.Equal(new[]
            {
                "[ads] HideSmallBanner True", "[ads] HideNativeBanner True", "[ads] ShowInterstitial home_ads_after_end=False",
                "[scene] Jam", "[analytics] GA screen Jam", "[ads] RefreshSmallBanner Bottom_Left 320x50", "[ads] ShowSmallBanner",
                "[ads] HideNativeBanner True",
            }, lines);
        }

        [Fact]
        public void SplashGoesOnToTheFirstSceneWhenASwitchTakesLongerThanTheSplash()
        {
            Open("InitScene");
            // Only the first object named Pause is kept; the others are destroyed.
            foreach (GameObject again in Engine.Objects().Where(o => o.name == "Pause").Skip(1)) UnityEngine.Object.Destroy(again);
            float duration = OBTAVELSettings.settings.transition_duration;
            // A 3-second transition makes the switch take longer than the splash; the old value is
            // restored afterwards.
            OBTAVELSettings.settings.transition_duration = 3;
            try
            {
                SceneLoader.LoadSplash();
                Host.Wait(16);
            }
            finally
            {
                OBTAVELSettings.settings.transition_duration = duration;
            }
            // The splash still ends on MainMenu, and no error is logged.
            Assert.Equal("MainMenu", Scene);
            Assert.DoesNotContain(Since(), l => l.StartsWith("[error]"));
        }

        [Fact]
        public void SwitchRefusesNoneAndASecondTransitionAndWaitsForTheAd()
        {
            SwitchTo(Scenes.main);
            // A switch to None is refused and logged. Jam then starts, and the switch to IceCream
            // is refused while that transition runs.
            SceneLoader.SwitchToScene(Scenes.None);
            SceneLoader.SwitchToScene(Scenes.Jam);
            SceneLoader.SwitchToScene(Scenes.IceCream);
            Host.Wait(2);
            Assert.Equal("Jam", Scene);
            Assert.Equal(new[]
            {
                "[error] SceneLoader: Switch to None scene is impossible!",
                "[error] SceneLoader: There is still a transition to the scene, so the next transition is impossible!",
            }, Since().Where(l => l.StartsWith("[error]")));

            // With the interstitial-closed callback cleared, the loader keeps waiting for the ad
            // and stays in Jam.
            Action closed = ManagerGoogle.OnInterstitialClosed;
            ManagerGoogle.OnInterstitialClosed = null;
            try
            {
                SceneLoader.SwitchToScene(Scenes.main);
                Host.Wait(3);
                Assert.Equal("Jam", Scene);
            }
            finally
            {
                // The callback is put back before it is called.
                ManagerGoogle.OnInterstitialClosed = closed;
            }
            // Calling the saved callback lets the waiting switch to main go on.
            closed();
            Host.Wait(2);
            Assert.Equal("main", Scene);
        }

        [Fact]
        public void InterstitialFollowsTheSceneLists()
        {
            SwitchTo(Scenes.level1);
            // Leaving level1 shows the interstitial with home_ads_after_end=True.
            Assert.Contains("[ads] ShowInterstitial home_ads_after_end=True", SwitchTo(Scenes.main));
            Open("Push");
            // Leaving Push shows no interstitial.
            Assert.DoesNotContain(SwitchTo(Scenes.main), l => l.Contains("ShowInterstitial"));
            // Lines before "[scene] MainMenu" are skipped, so the small banner has to be hidden
            // after the menu has loaded.
            Assert.Contains("[ads] HideSmallBanner True", SwitchTo(Scenes.MainMenu).SkipWhile(l => l != "[scene] MainMenu"));
        }

        [Fact]
        public void SimulatedTransitionRunsItsCallbackBehindTheFade()
        {
            SwitchTo(Scenes.main);
            int called = 0;
            // Runs the fade and the ad without loading a scene, and calls the callback once behind
            // the fade.
            SceneLoader.SimulateTransition(() => called++);
            Assert.True(SceneLoader.IsLoadingLevel());
            Host.Wait(2);
            Assert.Equal(1, called);
            Assert.False(SceneLoader.IsLoadingLevel());
            List<string> lines = Since();
            Assert.Contains("[ads] ShowInterstitial home_ads_after_end=False", lines);
            Assert.DoesNotContain(lines, l => l.StartsWith("[scene]"));
        }

        [Fact]
        public void LoadablesRunOnceBeforeTheNextSceneWithProgress()
        {
            SwitchTo(Scenes.main);
            CountedLoad load = new CountedLoad("first");
            CountedLoad aborted = new CountedLoad("aborted");
            // load is preloaded twice, once itself and once as a new object with the same id, and
            // its coroutine still runs only once.
            load.Preload();
            new CountedLoad("first").Preload();
            aborted.Preload();
            // Aborting by id stops a queued load before it runs.
            LoadableObject.AbortLoad("aborted");
            List<float> progress = new List<float>();
            Action<float> report = p => progress.Add(p);
            SceneLoader.OnLoadProgressChange += report;
            try { SwitchTo(Scenes.Jam); }
            finally { SceneLoader.OnLoadProgressChange -= report; }
            List<string> lines = Engine.records.TakeLast(40).ToList();
            Assert.True(lines.IndexOf("[test] loading first") < lines.IndexOf("[scene] Jam"));
            Assert.Equal(1, load.runs);
            Assert.Equal(0, aborted.runs);
            // The first progress report is 0.01.
            Assert.Equal(0.01f, progress[0]);
            // A loadable counts as active for the scene it was loaded for and for no other.
            Assert.True(load.IsActive(Scenes.Jam) && !load.IsActive(Scenes.Logo));

            // Preloading again after a finished load does not run it again.
            load.Preload();
            SwitchTo(Scenes.main);
            Assert.Equal(1, load.runs);
            // After SetAllowLoadAgain, the next preload runs a second time.
            load.SetAllowLoadAgain();
            load.Preload();
            SwitchTo(Scenes.Jam);
            Assert.Equal(2, load.runs);
        }

        [Fact]
        public void BackgroundProcessRunsWithTheIndicatorAndHoldsASwitchItIsNeededFor()
        {
            SwitchTo(Scenes.main);
            // A 3-second job needed for Jam shows the process indicator while it runs.
            BackgroundProcess process = new BackgroundProcess(Seconds(3), "necessary").Start().SetNecessaryFor(new[] { Scenes.Jam });
            Assert.True(GameObject.Find("ProcessIndicator").activeSelf);
            SceneLoader.SwitchToScene(Scenes.Jam);
            Host.Wait(2);
            // The switch waits for the job: still main at 2 seconds, Jam at 4.
            Assert.Equal("main", Scene);
            Host.Wait(2);
            Assert.Equal("Jam", Scene);
            Assert.True(process.loadable.isDone);
            Assert.False(Host.Find("ProcessIndicator").activeSelf);

            BackgroundProcess stopped = new BackgroundProcess(Seconds(30), "stopped").Start().SetNecessaryAll();
            // Aborting marks the job done, drops its operation, and hides the indicator.
            stopped.Abort();
            Assert.True(stopped.loadable.isDone);
            Assert.Null(stopped.operation);
            Assert.False(Host.Find("ProcessIndicator").activeSelf);
            SwitchTo(Scenes.main);
        }

        [Fact]
        public void OffersAreAskedAndOneThatShowsTakesTheAdsPlace()
        {
            SwitchTo(Scenes.main);
            Offer empty = new Offer { empty = true }, shows = new Offer { shows = true };
            OffersManager.AddOffer(empty);
            OffersManager.AddOffer(shows);
            List<string> lines;
            try { lines = SwitchTo(Scenes.Jam); }
            finally { OffersManager.RemoveOffer(shows); }
            // The empty offer is not asked, and the offer that shows is asked once and replaces
            // the interstitial.
            Assert.Equal(0, empty.asked);
            Assert.Equal(1, shows.asked);
            Assert.DoesNotContain(lines, l => l.Contains("ShowInterstitial"));
            // Once removed, it is no longer asked, and ShowOffers returns false.
            Assert.False(OffersManager.ShowOffers(Scenes.Jam, Scenes.main));
            Assert.Equal(1, shows.asked);
        }
    }
}
