using UnityEngine;
using DG.Tweening;
public class PauseController : MonoBehaviour {
    bool pannel_shown;

    public Ease    easing = Ease.InCubic;
    public float   anim_duration = 0.2f;
    public RectTransform pannel;
    public GameObject blocker;

    public void OnEnable() {
        // Starts hidden with no tween; time and sound run again if a pause was left open.
        ShowPannel(false, false);
        OBTAVEL.CanvasBlocker.OnClick += OnBlockerClick;
    }

    public void OnDisable() {
        OBTAVEL.CanvasBlocker.OnClick -= OnBlockerClick;
    }

    void OnBlockerClick()
    {
        ShowPannel(false);
    }

    void ShowPannel(bool param, bool use_tween = true)
    {
        pannel_shown = param;
        if (use_tween) {
            if (pannel_shown) {
                pannel.gameObject.SetActive (true);
                // Time and sound freeze at once when opening, but resume only after the closing
                // tween completes; the tween itself ignores the time scale.
                Time.timeScale = 0;
                AudioListener.pause = true;
            }
            // Shown scale is 2 when tweened but 1 when set directly.
            pannel.DOScale (pannel_shown? 2 : 0, anim_duration).SetEase (easing).SetUpdate (true)
                .OnComplete (ResumeIfHidden);
        } else  {
            pannel.localScale = pannel_shown? Vector3.one : Vector3.zero;
            pannel.gameObject.SetActive(pannel_shown);
            ResumeIfHidden();
        }
        blocker.SetActive(pannel_shown);
    }

    public void OpenSettingsPannel() {
        ShowPannel(!pannel_shown);
    }

    void ResumeIfHidden(){
        if (!pannel_shown) {
            Time.timeScale = 1;
            AudioListener.pause = false;
            pannel.gameObject.SetActive (false);
        }
    }
}
