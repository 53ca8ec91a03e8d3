using UnityEngine;

namespace OBTAVEL.ADS
{
    /// <summary>
    /// Follows the small banner of the active scene, as SceneLoaderSettings places it: on enable and
    /// after every scene switch it reports the banner's size on screen (zero where none is shown) and
    /// the corner it is anchored to.
    /// </summary>
    public abstract class BannerListener : MonoBehaviour
    {
        protected abstract void BannerUpdated(Vector2 sz, Vector2 anchor);

        private void OnEnable()
        {
            SceneLoader.OnSceneLoaded += SceneLoaded;
            UpdateBannerPanel();
        }

        private void OnDisable()
        {
            SceneLoader.OnSceneLoaded -= SceneLoaded;
        }

        private void SceneLoaded(Scenes from, Scenes to)
        {
            UpdateBannerPanel();
        }

        public void UpdateBannerPanel()
        {
            Scenes scene = SceneLoader.GetCurrentScene();
            AdPosition pos;
            AdSize size;
            if (!SceneLoaderSettings.small_banner_position_override.TryGetValue(scene, out pos))
                pos = SceneLoaderSettings.small_banner_default_pos;
            if (!SceneLoaderSettings.small_banner_size_override.TryGetValue(scene, out size))
                size = SceneLoaderSettings.small_banner_default_size;

            bool shown = Utils.IsMobilePlatform() && !SceneLoaderSettings.not_allowed_small_banner.Contains(scene);
            string name = pos.ToString();
            Vector2 anchor = new Vector2(name.EndsWith("Left") ? 0f : name.EndsWith("Right") ? 1f : 0.5f,
                name.StartsWith("Bottom") ? 0f : name.StartsWith("Top") ? 1f : 0.5f);
            BannerUpdated(shown ? size.GetAdSizeForCurrentScreen() : Vector2.zero, anchor);
        }
    }
}
