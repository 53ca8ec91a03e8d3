/*
 * Handles the main menu. Start sets the opening animations, the sound icon from the saved setting
 * and a language flag from the system language. The public methods handle play, info, sound,
 * language, exit, back-to-menu and website actions. The flag sprite on screen doubles as the state
 * for lang, which moves to the next language from whichever flag is shown. playgame and Wait share
 * knopka, so the scene switch follows the play animation after 0.45 s.
 */
using OBTAVEL;
using OBTAVEL.Localization;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gui : MonoBehaviour
{
    public Animator play, infomenu, peppa;
    /// <summary>
    /// Set by playgame so that Wait knows to load the main scene.
    /// </summary>
    private int knopka;
    /// <summary>
    /// viewinfopanel tracks whether the info panel is open; vklsound mirrors the sound setting for
    /// the icon toggle.
    /// </summary>
    private bool viewinfopanel, vklsound;
    public Image sounds, languages;
    public Sprite nosound, onsound, portugal, russian, english, espan, franse;
    private string BackMusic = "GameBackground";
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Menu initialisation runs only in the main menu scene.
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            play.Play("idle");
            peppa.SetTrigger("idle");
            infomenu.Play("idleinfo");
            viewinfopanel = false;
            vklsound = GameSettings.IsSoundsEnabled();
            sounds.sprite = vklsound ? onsound : nosound;

            // The flag follows the system language, with English for any language not listed; lang
            // later cycles on from this sprite.
            if(Application.systemLanguage==SystemLanguage.Russian){
                languages.sprite = russian;
            }
            else if (Application.systemLanguage == SystemLanguage.English)
            {
                languages.sprite = english;
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                languages.sprite = espan;
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                languages.sprite = franse;
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                languages.sprite = portugal;
            }
            else
            {
                languages.sprite = english;
            }
            Debug.Log(Application.systemLanguage);
        }

    }


    void Update()
    {

    }

    /// <summary>
    /// Plays the button animation; Wait then loads the main scene 0.45 s later.
    /// </summary>
    public void playgame()
    {
        play.Play("play");
        knopka = 1;
        StartCoroutine(Wait());
    }

    /// <summary>
    /// Toggles the info panel between its opening and closing animations, keeping the state in
    /// viewinfopanel.
    /// </summary>
    public void info()
    {
        if (viewinfopanel == true)
        {
            infomenu.Play("infonazad");
            viewinfopanel = false;
        }
        else if (viewinfopanel == false)
        {
            infomenu.Play("infomenu");
            viewinfopanel = true;
        }
    }

    /// <summary>
    /// Swaps the icon and switches the game's sounds with it, as the pause panel's Sounds toggle does.
    /// </summary>
    public void sound()
    {
        if (vklsound == true)
        {
            sounds.sprite = nosound;
            vklsound = false;
        }
        else if (vklsound == false)
        {
            sounds.sprite = onsound;
            vklsound = true;
        }
        GameSettings.EnableSounds(vklsound);
    }

    /// <summary>
    /// Cycles russian → english → portugal → espan → franse → russian, loading the shown flag's
    /// language. If some other sprite is shown, the sprite and the language stay unchanged.
    /// </summary>
    public void lang()
    {
        if (languages.sprite == russian)
        {
            languages.sprite = english;
            LoadLanguage(Languages.Language.English);
        }
        else if (languages.sprite == english)
        {
            languages.sprite = portugal;
            LoadLanguage(Languages.Language.Portuguese);
        }
        else if (languages.sprite == portugal)
        {
            languages.sprite = espan;
            LoadLanguage(Languages.Language.Spanish);
        }
        else if (languages.sprite == espan)
        {
            languages.sprite = franse;
            LoadLanguage(Languages.Language.French);
        }
        else if (languages.sprite == franse)
        {
            languages.sprite = russian;
            LoadLanguage(Languages.Language.Russian);
        }
    }

    /// <summary> Loads a language: the text, then the voices. </summary>
    void LoadLanguage(Languages.Language language)
    {
        LocalizationManager.InitLanguageText(language);
        LocalizationManager.InitLanguage(language);
    }

    public void exit()
    {
        Application.Quit();
    }

    public void menu()
    {
        SceneLoader.SwitchToScene(Scenes.MainMenu);
    }
    

    /// <summary>
    /// Loads the main scene 0.45 s after the call, only when playgame has set knopka to 1.
    /// </summary>
    public IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.45f);
        if (knopka == 1)
        {
            SceneLoader.SwitchToScene(Scenes.main);
        }

    }
    /// <summary>
    /// Opens a fixed external web page through the platform.
    /// </summary>
    public void sitecompany()
    {
        Application.OpenURL("http://www.developer-site.example/");
    }
}
