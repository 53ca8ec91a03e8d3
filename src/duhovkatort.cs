/*
 * Runs the cake oven scene as a click-driven sequence counted by the static deystvie: bowl at step
 * 1, form at step 2, then at step 3 a timer set to 30 with plus and minus and started. Update
 * picks clicks by raycast, colours and counts down the timer, and starts Wait once the countdown
 * reaches zero. Wait, timed by the clip length FixedUpdate stores in timeanim, finishes each step
 * and advances deystvie. Voice lines are played directly, with nothing waiting for their end.
 * After the countdown the door opens, tort appears and the stoltort scene loads.
 */
using System.Collections;
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class duhovkatort : MonoBehaviour
{

    /// <summary>
    /// nameanim is the animator FixedUpdate samples for Wait's delay; the step clicks point it at
    /// miska or forms.
    /// </summary>
    public Animator miska, nameanim, dverduhovka, formatort, indi, forms;
    public Ray ray;
    public RaycastHit hit;
    /// <summary>
    /// Static step counter: 1 bowl, 2 form, 3 timer setting, 4 countdown; Start resets it to 1.
    /// </summary>
    public static int deystvie;
    /// <summary>
    /// razrnashatie blocks the bowl and form clicks while their animation plays; active starts clip
    /// sampling in FixedUpdate.
    /// </summary>
    public bool razrnashatie, active;
    public bool timernazad,gotovkeks;
    /// <summary>
    /// True until deystvie first reaches 3, so the plus-button pulse chain starts once.
    /// </summary>
    public bool IsTimer;
    public AnimatorStateInfo currInfo;
    /// <summary>
    /// thour is the set time checked against 30; timerplita and tminutes serve only Timerduhovka.
    /// </summary>
    public float timeanim, timerplita, tminutes, thour;
    public TextMesh minutes, hour;
    public ParticleSystem[] fire;
    public GameObject[] text;
    /// <summary>
    /// tort is hidden at Start and shown when the door opens at the end.
    /// </summary>
    public GameObject indicator, tort, GreenBtnGameObjects, plus;
    public Color32 col;
    public AudioSource AudioLangSource;
    // Use this for initialization
    void Start()
    {
        GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled = false;
        IsTimer = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        tort.SetActive(false);
        miska.Play("idle");
        dverduhovka.Play("idle");
        formatort.Play("idle");
        indi.Play("idle");
        forms.Play("idle");
        deystvie = 1;
        razrnashatie = true;
        tminutes = 1;
        thour = 0;
        gotovkeks = false;
        minutes.text = "00";
        hour.text = "00";
        timernazad = false;
        foreach (GameObject texttime in text)
            texttime.GetComponent<MeshRenderer>().sortingOrder = 30;

        if (GameSettings.IsSoundsEnabled() == true)
        {
            AudioController.PlaySound("hp-58");
        }
    }
    /// <summary>
    /// While active, copies nameanim's current layer-0 state length into timeanim on each physics
    /// step; Wait uses it as the step's delay.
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
    /// Forms a loop with PulsePlusButton: each pulse ends by calling Help, which schedules the next
    /// through DOTween, until thour is 30.
    /// </summary>
    void Help()
    {
        DOVirtual.DelayedCall(0.0f, PulsePlusButton);

    }
    void Update()
    {
        // Starts the pulse chain on the first frame of step 3.
        if (IsTimer == true)
        {
            if (deystvie == 3)
            {
                IsTimer = false;
                Help();
            }
        }
        // Outside the countdown the digits are green only at thour 30 and col otherwise; the third
        // label is found by name each frame.
        if (timernazad == false)
        {
            if (thour == 30)
            {
                hour.color = Color.green;
                minutes.color = Color.green;
                GameObject.Find("New Text (2)").GetComponent<TextMesh>().color = Color.green;

            }
            else if (thour != 30)
            {
                hour.color = col;
                minutes.color = col;
                GameObject.Find("New Text (2)").GetComponent<TextMesh>().color = col;
            }
        }

        Debug.Log(deystvie);
        // As in the cupcake scene, Wait is started on every frame after the countdown until the
        // first of them clears gotovkeks; only that one opens the door and switches the scene.
        if (gotovkeks == true)
        {
            indi.Play("sizeindicatorobr1");
            StartCoroutine(Wait());
        }
        // Each frame, 0 is shown as "00" and 10 as " 10"; other values keep the text last written.
        if (thour == 0)
            hour.text = "00";
        if (thour == 10)
            hour.text = " " + thour;
        // Drops thour by one per frame, so 30 reaches 0 after 30 frames; at 0, gotovkeks starts
        // the ending and the colour check above takes over again.
        if (timernazad == true)
        {
            thour -= 1;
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

        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {

                // Bowl click at step 1 plays the bowl and formatort animations, locks clicks,
                // enables sampling of miska's clip and starts Wait.
                if (hit.collider.gameObject.name == "миска" && deystvie == 1 && razrnashatie == true)
                {
                    miska.Play("miskakformetort");
                    razrnashatie = false;
                    active = true;
                    formatort.Play("tortforma");
                    nameanim = miska;
                    StartCoroutine(Wait());

                }
                // Form click at step 2 samples the forms clip instead; active is already true from
                // step 1.
                if (hit.collider.gameObject.name == "forma" && deystvie == 2 && razrnashatie == true)
                {
                    forms.Play("formatort11");
                    razrnashatie = false;
                    nameanim = forms;
                    Debug.Log("tws");
                    StartCoroutine(Wait());
                }

                // Plus adds 10 while thour is below 60 and minus subtracts 10 while it is at least
                // 10. Both require thour other than 30, so counting up 0, 10, 20, 30 fixes the
                // value. GreenBtn runs only after a change.
                if (hit.collider.gameObject.name == "plus" && deystvie == 3 && thour!=30 && thour<60)
                 {
                     thour += 10;
                     hour.text = thour.ToString();
                    AudioController.PlaySound("bip_01");
                GreenBtn();
                }
                if (hit.collider.gameObject.name == "minus" && deystvie == 3 && thour!=30 && thour >= 10)
                 {
                    AudioController.PlaySound("bip_02");
                    thour -= 10;
                     hour.text = thour.ToString();
                GreenBtn();
                }
                // At step 3, a value of 30 starts the countdown and moves to step 4; any other
                // value only plays hp-47 or hp-48 and leaves step 3 active.
                if (hit.collider.gameObject.name == "start" && deystvie == 3)
                {
                    if (thour == 30)
                    {
                        Debug.Log("norm");
                        timernazad = true;
                        deystvie += 1;
                        AudioController.PlaySound("bip_01");
                        if (GameSettings.IsSoundsEnabled() == true)
                        {
                            AudioController.ReleaseStreams();
                            AudioController.PlaySound("hp-49");
                        }
                        GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled = false;
                    }

                    else if (thour < 30)
                    {
                        Debug.Log("malo");
                        if (GameSettings.IsSoundsEnabled() == true)
                        {
                            AudioController.ReleaseStreams();
                            AudioController.PlaySound("hp-47");
                        }
                    }
                    else if (thour > 30)
                    {
                        if (GameSettings.IsSoundsEnabled() == true)
                        {
                            AudioController.ReleaseStreams();
                            AudioController.PlaySound("hp-48");
                        }
                        Debug.Log("mnogo");
                    }
                }
            }

        }
    }
    /// <summary>
    /// Finishes the current step after a 0.1 s pause that gives FixedUpdate time to store the
    /// length of the newly started clip, then waits that length.
    /// </summary>
    public IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.1f);
        if (deystvie == 1)
        {
            yield return new WaitForSeconds(timeanim);
            deystvie++;
            razrnashatie = true;
            dverduhovka.Play("dver");
            if (GameSettings.IsSoundsEnabled() == true)
            {
                AudioController.PlaySound("hp-45");
            }
        }
        else if (deystvie == 2)
        {
            yield return new WaitForSeconds(timeanim);
            // deystvie becomes 3 before the 2-second door wait, so the plus pulse and the timer
            // buttons respond while the door is still closing and before the indicator grows.
            deystvie++;
            razrnashatie = true;
            dverduhovka.Play("dverzakryt");
            yield return new WaitForSeconds(2);
            indi.Play("sizeindicator1");
            // Raises sorting orders so the indicator, the green button and, after the voice, the
            // digits (30 since Start) draw in front at step 3.
            indicator.GetComponent<SpriteRenderer>().sortingOrder = 180;
            GreenBtnGameObjects.GetComponent<SpriteRenderer>().sortingOrder = 180;
            if (GameSettings.IsSoundsEnabled() == true)
            {
                AudioController.PlaySound("hp-60");
            }
            foreach (GameObject texttime in text)
                texttime.GetComponent<MeshRenderer>().sortingOrder = 200;
        }
        else if (gotovkeks == true)
        {
            // With deystvie at 4, the later copies find gotovkeks false and end after their 0.1 s
            // pause.
            gotovkeks = false;
            yield return new WaitForSeconds(2);
            // The door opens and the cake appears 2 s after the countdown; the fire stops and the
            // stoltort scene loads 2 s later.
            dverduhovka.Play("dver");
            tort.SetActive(true);
            foreach (ParticleSystem fi in fire)
                fi.Stop();
            yield return new WaitForSeconds(2);
            SceneLoader.SwitchToScene(Scenes.stoltort);
        }
    }

    /// <summary>
    /// At thour 30, starts an endless 1 s yoyo scale of the green button to 1.4 and shows it;
    /// otherwise hides it.
    /// </summary>
    public void GreenBtn()
    {
        if (thour == 30)
        {
            GreenBtnGameObjects.transform.DOScale(1.4f, 1.0f).SetLoops(-1, LoopType.Yoyo); GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Same counter as in the cupcake scene: whole seconds of timerplita go to minutes, padded by
    /// the elapsed time ("0" under 10, a space under 20). For example, timerplita 12.01 with
    /// tminutes 12 writes " 12".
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

        // At "59" the seconds restart and the current thour is written, then raised by one, until
        // thour reaches 60.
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
    /// One pulse of plus to 1.2 and back, then Help queues the next; at thour 30 the chain stops,
    /// and plus and minus can no longer leave 30.
    /// </summary>
    void PulsePlusButton()
    {
      if (thour != 30)
            {print("www");
            plus.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo).OnComplete(Help);
        }
    }
}
