/*
 * Runs the cupcake oven scene as a click-driven sequence counted by the static deystvie. At step 1
 * the player clicks the bowl, at step 2 the tray, and at step 3 sets the timer to 40 with plus and
 * minus and presses start. Update does the per-frame work: ray-picked clicks, timer colours, the
 * countdown and the PeppaAnimator idle variations. The Wait coroutine, timed by the clip length
 * FixedUpdate samples into timeanim, finishes each step and advances deystvie. WaitSound picks the
 * voice clip to wait on from deystvie and thour at the moment it starts, so the calls that change
 * them are ordered around it.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using OBTAVEL;

public class duhovka : MonoBehaviour
{

    /// <summary>
    /// nameanim is the animator whose current clip length FixedUpdate copies into timeanim; the
    /// bowl and tray clicks point it at miska or protven before starting Wait.
    /// </summary>
    public Animator miska, nameanim, dverduhovka, protven, indi, PeppaAnimator;
    public Animator[] testovforme;
     public Ray ray;
    public RaycastHit hit;
    /// <summary>
    /// Static step counter shared by every instance: 1 bowl, 2 tray, 3 timer setting, 4 countdown.
    /// Start resets it to 1; Wait and the start click advance it.
    /// </summary>
    public static int deystvie;
    /// <summary>
    /// razrnashatie gates the bowl and tray clicks and is false while their animation plays;
    /// zapolnimform is true only inside Start, so the first WaitSound takes the opening-voice
    /// branch.
    /// </summary>
    public bool razrnashatie, zapolnimform, active;
    /// <summary>
    /// timernazad is true while the countdown runs; gotovkeks is set when it reaches zero and
    /// cleared by the Wait that ends the scene.
    /// </summary>
    public bool timernazad, gotovkeks;
    public AnimatorStateInfo currInfo;
    /// <summary>
    /// thour holds the set time in steps of 10 and is the value checked against 40; timeranimation
    /// counts seconds since the last random idle animation; timerplita and tminutes serve only
    /// Timerduhovka.
    /// </summary>
    public float timeanim, timerplita, tminutes, thour, timeranimation;
    public TextMesh minutes, hour;
    public ParticleSystem[] fire;
    /// <summary>
    /// kp objects are hidden at Start and shown, with tes hidden, once the countdown ends; text
    /// holds the timer digits whose sorting order is raised at step 2.
    /// </summary>
    public GameObject[] text, kp, tes;
    public GameObject indicator, GreenBtnGameObjects;
    /// <summary>
    /// Normal timer text colour, used whenever thour is not 40 and no countdown runs.
    /// </summary>
    public Color32 col;
    public AudioSource AudioLangSource;
    public GameObject plus, start;
    /// <summary>
    /// Trigger names for the random idle animations, filled at the end of Start.
    /// </summary>
    string[] nmanim;
    /// <summary>
    /// activrandomanimate allows one random trigger the next time PeppaAnimator is in idle; timeact
    /// makes Update count timeranimation toward the 7-second re-arm.
    /// </summary>
    bool activrandomanimate;
    bool timeact;
    /// <summary>
    /// Stays true until deystvie first reaches 3, so the plus-button pulse chain is started once.
    /// </summary>
    bool IsTimer;
    // Use this for initialization
    void Start()
    {
        GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        zapolnimform = true;
        miska.Play("idle");
        dverduhovka.Play("idle");
        protven.Play("idle");
        indi.Play("idle");
        IsTimer = true;
        deystvie = 1;
        razrnashatie = true;
        tminutes = 1;
        thour = 0;
        gotovkeks = false;
        foreach (Animator tf in testovforme)
            tf.Play("idle");

        minutes.text = "00";
        hour.text = "00";
        timernazad = false;
        foreach (GameObject texttime in text)
            texttime.GetComponent<MeshRenderer>().sortingOrder = 30;
        foreach (GameObject k in kp)
            k.SetActive(false);
        activrandomanimate = false;
        if (zapolnimform == true)
        {
            if (GameSettings.IsSoundsEnabled() == true)
            {
                AudioController.PlaySound("hp-44");
                PeppaAnimator.SetTrigger("idle_talk");
                StartCoroutine(WaitSound());
            }
            else {
                // With no voice to wait for, the random idle animations start at once.
                activrandomanimate = true;
            }
            // Cleared only after StartCoroutine, because WaitSound picks its branch synchronously
            // before its first yield; cleared earlier, it would fall to the deystvie == 1 branch
            // and wait on hp-45 instead of hp-44.
            zapolnimform = false;
        }
        // Update, which indexes this array, runs only after Start finishes, so assigning it last
        // is enough.
        nmanim = new string[4] { "peppa_interested", "peppa_interested_kake", "peppa_help_pankake", "joy_peppa_spoon" };
    }
    /// <summary>
    /// While active, copies the length of nameanim's current layer-0 state into timeanim on each
    /// physics step; Wait reads it after its 0.1 s pause to hold a step until the clip has played.
    /// </summary>
    private void FixedUpdate()
    {
        if (active == true)
        {
            currInfo = nameanim.GetCurrentAnimatorStateInfo(0);
            timeanim = currInfo.length;
        }

    }
    /// <summary>
    /// Schedules PulsePlusButton through DOTween with no delay; PulsePlusButton calls Help again
    /// when its pulse ends, so the two keep pulsing the plus button until thour is 40.
    /// </summary>
    void Help(){
        DOVirtual.DelayedCall(0.0f, PulsePlusButton);
        
    }
	void Update ()
    {
        // Starts the plus-button pulse once, on the first frame where deystvie is 3.
        if (IsTimer == true)
        {
            if(deystvie==3){
                IsTimer = false;
                Help();
                }
        }
        // When PeppaAnimator has settled in idle and a random animation is allowed, fires one of
        // the nmanim triggers (integer Random.Range excludes 4, so indexes 0 to 3) and starts the
        // 7-second timer.
        if (PeppaAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle")&&activrandomanimate == true)
        {
            PeppaAnimator.SetTrigger(nmanim[Random.Range(0, 4)]);
            Debug.Log("yes");
            activrandomanimate = false;
            timeact = true;
        }
        // While a voice line plays in idle_talk the timer is stopped and a random animation is
        // armed, so one follows as soon as the animator is back in idle.
        if (PeppaAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle_talk")==true)
        {
            timeact = false;
            activrandomanimate = true;
            timeranimation = 0;
        }
        // Re-arms the random animation 7 seconds after the last one; the trigger itself still
        // waits for the idle state.
        if(timeact==true){
            timeranimation += Time.deltaTime;
            if (timeranimation >= 7)
            {
                activrandomanimate = true;
                timeranimation = 0;
            }
        }
        // Outside the countdown, the digits turn green exactly when thour is 40 and return to col
        // otherwise, for example after the countdown leaves thour at 0. The third label is looked
        // up by name every frame.
        if (timernazad == false)
        {
            if (thour == 40)
            {
                hour.color = Color.green;
                minutes.color = Color.green;
                GameObject.Find("New Text (2)").GetComponent<TextMesh>().color = Color.green;

            }
            else if (thour != 40)
            {
                hour.color = col;
                minutes.color = col;
                GameObject.Find("New Text (2)").GetComponent<TextMesh>().color = col;
            }
        }
        // gotovkeks stays true after the countdown until the first Wait started here clears it
        // (0.1 s later); only that Wait opens the door and switches the scene.
        if (gotovkeks == true)
        {
            foreach (GameObject k in kp){
                k.SetActive(true);
                 
                }
            foreach (GameObject t in tes)
                t.SetActive(false);
            indi.Play("sizeindicatorobr");
            StartCoroutine(Wait());
        }
        // Each frame, 0 is shown as "00" and 10 as " 10"; other values keep the text last written.
        if (thour == 0)
            hour.text = "00";
        if (thour == 10)
            hour.text = " " + thour;
        // Counts thour down by one per frame, not per second, so 40 reaches 0 after 40 frames. On
        // that frame the text reads "0" until the next frame's zero check writes "00", and
        // clearing timernazad hands the colours back to the check above.
        if (timernazad == true)
        {
            thour-=1;
            hour.text = thour.ToString();
            hour.color = Color.green;
            minutes.color = Color.green;
            GameObject.Find("New Text (2)").GetComponent<TextMesh>().color = Color.green;
            if (thour == 0)
            {
                gotovkeks = true;
                timernazad = false;
            }
        }
        // Clicks are resolved by a physics raycast from the main camera and matched on the hit
        // object's name together with the current deystvie.
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {

                // Bowl click at step 1: plays the bowl and form animations, locks further clicks,
                // enables clip sampling for miska and starts Wait, which moves to step 2.
                if (hit.collider.gameObject.name == "миска" && deystvie == 1 && razrnashatie == true)
                {
                    miska.Play("miskakforme");
                    razrnashatie = false;
                    active = true;
                    nameanim = miska;
                    StartCoroutine(Wait());
                    foreach (Animator tf in testovforme)
                        tf.Play("tform");

                }
                // Tray click at step 2: same pattern with protven; Wait closes the door and moves
                // to step 3.
                if (hit.collider.gameObject.name == "протвень" && deystvie == 2 && razrnashatie == true)
                {
                    protven.Play("protven");
                    razrnashatie = false;
                    nameanim = protven;
                    StartCoroutine(Wait());
                }

                // Plus adds 10 while thour is below 60, and minus subtracts 10 while it is at
                // least 10. Both are ignored at 40, so counting up 0, 10, 20, 30, 40 fixes the
                // value. GreenBtn runs after every accepted click.
                if (hit.collider.gameObject.name == "plus" && deystvie == 3 && thour != 40)
                {
                    if (thour < 60)
                    {
                        thour += 10;
                        hour.text = thour.ToString();
                        AudioController.PlaySound("bip_01");

                    }
                    GreenBtn();
                }
                if (hit.collider.gameObject.name == "minus" && deystvie == 3 && thour != 40)
                {
                    if (thour >= 10)
                    {
                        AudioController.PlaySound("bip_02");
                        thour -= 10;
                        hour.text = thour.ToString();
                    }
                    GreenBtn();
                }
                // Start acts only at step 3; the voice played depends on thour being equal to,
                // below or above 40.
                if (hit.collider.gameObject.name == "start" && deystvie == 3)
                {
                    
                    if (thour == 40)
                    {
                        AudioController.PlaySound("bip_01");
                        Debug.Log("norm");
                        timernazad = true;
                        // deystvie must be 4 before WaitSound starts so that it takes the deystvie
                        // == 4 && thour == 40 branch and waits on hp-49; the countdown only begins
                        // changing thour on the next Update.
                        deystvie += 1;
                        hour.color = Color.green;
                        minutes.color = Color.green;
                        if (GameSettings.IsSoundsEnabled() == true)
                        {
                            AudioController.ReleaseStreams();
                            AudioController.PlaySound("hp-49");
                            PeppaAnimator.SetTrigger("idle_talk");
                            StartCoroutine(WaitSound());
                        }
                        GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled = false;
                    }

                    else if (thour < 40)
                    {
                        // A value below 40 only plays hp-47; deystvie stays 3, so plus and minus
                        // keep working.
                        Debug.Log("malo"); if (GameSettings.IsSoundsEnabled() == true)
                        {
                            AudioController.ReleaseStreams();
                            AudioController.PlaySound("hp-47");
                            PeppaAnimator.SetTrigger("idle_talk");
                            StartCoroutine(WaitSound());
                        }
                    }
                    else if (thour > 40)
                    {
                        Debug.Log("mnogo");
                        if (GameSettings.IsSoundsEnabled() == true)
                        {
                            AudioController.ReleaseStreams();
                            AudioController.PlaySound("hp-48");
                            PeppaAnimator.SetTrigger("idle_talk");
                            StartCoroutine(WaitSound());
                        }
                    }
                }
            }
        }
	}
    /// <summary>
    /// Waits for the voice clip matching the situation it was started in, then sets PeppaAnimator's
    /// idle trigger. The branch is picked when StartCoroutine is called, since the checks run
    /// before the first yield. If no branch matches, the coroutine ends at once without setting
    /// idle.
    /// </summary>
    IEnumerator WaitSound()
    {
        // Only the opening voice from Start also arms the random idle animations when it ends.
        if(zapolnimform==true)
        {
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-44", true).length);
            PeppaAnimator.SetTrigger("idle");
            Debug.Log(1);
            activrandomanimate = true;
        }
        else if (deystvie == 1)
        {
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-45", true).length);
            Debug.Log(12);
            PeppaAnimator.SetTrigger("idle");
        }
        else if (deystvie == 2)
        {
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-46", true).length);
            PeppaAnimator.SetTrigger("idle");
            Debug.Log(31);
        }

        else if (deystvie == 3&& thour > 40)
        {
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-48", true).length);
            PeppaAnimator.SetTrigger("idle");
            Debug.Log(123);
        }
        else if (deystvie == 3 &&thour < 40)
        {
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-47", true).length);
            PeppaAnimator.SetTrigger("idle");
            Debug.Log(13);
        }
        else if (deystvie == 4 && thour == 40)
        {
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-49", true).length);
            PeppaAnimator.SetTrigger("idle");
            Debug.Log(91);
        }
    }
    /// <summary>
    /// Finishes whichever step is current. The first 0.1 s gives FixedUpdate time to store the
    /// length of the clip just started, and each step branch waits that long before going on.
    /// </summary>
    public IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.1f);
        if(deystvie==1)
        {
            yield return new WaitForSeconds(timeanim);
            razrnashatie = true;
            dverduhovka.Play("dver");
            if (GameSettings.IsSoundsEnabled() == true)
            {
                AudioController.PlaySound("hp-45");
                PeppaAnimator.SetTrigger("idle_talk");
                StartCoroutine(WaitSound());
            }
            // Raised after WaitSound has started, so WaitSound picks the deystvie == 1 branch that
            // matches the hp-45 line just played.
            deystvie++;

        }
        else if(deystvie==2)
        {
            yield return new WaitForSeconds(timeanim);
            dverduhovka.Play("dverzakryt");
            // Two seconds for the door to close before the timer indicator grows.
            yield return new WaitForSeconds(2);
            indi.Play("sizeindicator");
            // Raises sorting orders (the digits from Start's 30 to 200) so the timer parts draw in
            // front at step 3.
            indicator.GetComponent<SpriteRenderer>().sortingOrder = 180;
            GreenBtnGameObjects.GetComponent<SpriteRenderer>().sortingOrder = 180;
            foreach (GameObject texttime in text)
                texttime.GetComponent<MeshRenderer>().sortingOrder = 200;
            if (GameSettings.IsSoundsEnabled() == true)
            {
                AudioController.PlaySound("hp-46");
                PeppaAnimator.SetTrigger("idle_talk");
                StartCoroutine(WaitSound());
            }
            // As at step 1, raised only after WaitSound has chosen the hp-46 branch; reaching 3
            // lets Update start the plus pulse.
            deystvie++;
            razrnashatie = true;
        }
        else if(gotovkeks==true)
        {
            gotovkeks = false;
            // The door opens 2 s after the countdown and the oven fire stops; 2 s later the
            // stolkeks scene loads.
            yield return new WaitForSeconds(2);
            dverduhovka.Play("dver");
            foreach (ParticleSystem fi in fire)
                fi.Stop();
            yield return new WaitForSeconds(2);
            SceneLoader.SwitchToScene(Scenes.stolkeks);
        }
    }
    /// <summary>
    /// At thour 40, shows the green button and starts an endless 0.5 s yoyo scale to 1.4; otherwise
    /// hides it.
    /// </summary>
    public void GreenBtn(){
        if (thour == 40)
        {
                GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled = true;
                GreenBtnGameObjects.transform.DOScale(1.4f,0.5f).SetLoops(-1,LoopType.Yoyo);
           
        }
       
        else {
            GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    /// <summary>
    /// Counter driven by elapsed frame time. Each time timerplita passes the next whole second
    /// tminutes, that value goes to minutes, padded with "0" while timerplita is under 10 and with
    /// a space from 10 to under 20. For example, timerplita 3.02 with tminutes 3 writes "03" and
    /// sets tminutes to 4.
    /// </summary>
    public void Timerduhovka()
    {
        timerplita += Time.deltaTime;
        if (timerplita >= tminutes)
        {
            if (timerplita < 10)
            {
                minutes.text = "0" + tminutes;
                tminutes += 1;
            }
            else if (timerplita < 20)
            {
                minutes.text = " " + tminutes;
                tminutes += 1;
            }
            else if (timerplita < 60)
            {
                minutes.text = tminutes.ToString();
                tminutes += 1;
            }
        }

        // When minutes shows "59", the seconds restart from 1 and the current thour is written
        // with the same padding before being raised by one, e.g. thour 0 writes "00" and becomes
        // 1; thour stops rising at 60.
        if (minutes.text == "59")
        {
            timerplita = 0;
            tminutes = 1;
            if (thour < 10)
            {
                hour.text = "0" + thour;
                thour += 1;
                minutes.text = "00";
            }
            else if (thour < 20)
            {
                hour.text = " " + thour;
                thour += 1;
                minutes.text = "00";
            }
            else if (thour < 60)
            {
                hour.text = thour.ToString();
                thour += 1;
                minutes.text = "00";
            }
        }
    }
    /// <summary>
    /// Scales plus to 1.2 and back (two 0.5 s yoyo loops) and then re-enters Help. Once thour is 40
    /// the check fails and the chain stops for good, since plus and minus are ignored at 40.
    /// </summary>
    void PulsePlusButton(){
        if(thour!=40){
            print("www");
            plus.transform.DOScale(1.2f,0.5f).SetLoops(2, LoopType.Yoyo).OnComplete(Help);

        }
    }

}
