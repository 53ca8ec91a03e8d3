/*
 * Runs the ingredient-and-mixing part of the biscuit recipe as a chain of stages, each one entered
 * by tapping a particular scene object. Tap advances the Stage field only when the tapped object
 * matches the current stage and the static ActiveTap gate is open, and every handler closes that
 * gate as it starts its animation. Within this class the gate is set true again only in Start, at
 * the end of the TimerEnd countdown and in ColliderInPan. Update drives the butter slicer and
 * polls the static EnterCollider counter, which ColliderInPan uses to leave the butter step once
 * it reaches 3. The fridge timer takes plus and minus taps in steps of 5, accepts enter only at
 * 25, then counts back down before the bowl is taken out and the oven scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class Biscuit : MonoBehaviour {

    /// <summary>
    /// Static tap gate, also read and written by BiscuitOven. Tap ignores every touch while it is
    /// false, so each stage waits until something sets it true again.
    /// </summary>
    public static bool ActiveTap;

    /// <summary>
    /// egsList is indexed by egsnum, and egsanimcount supplies the clip suffix: the first egg tap
    /// plays "egsvmiske1" on egsList[0] and the second plays "egsvmiske2" on egsList[1].
    /// </summary>
    public List<GameObject> egsList;
    private int egsanimcount;

    public Animator SugarAnimator, Mixer, ButterAnimator, Salt, Flour, Soda, Lime, Icebox, Miska;

    public GameObject LinePart,SodaEffect;

    /// <summary>
    /// World position where the current slicing press began; it is the start of the cut line.
    /// </summary>
    Vector3 pressmouse;
    /// <summary>
    /// Static and public, so it can be raised from outside this class. ColliderInPan acts at 3 and
    /// then sets it to -100, so it would take 103 more increments to fire again.
    /// </summary>
    public static int EnterCollider;
    /// <summary>
    /// Holds whether the mouse button was down on the last slicing frame, which is how Slicer tells
    /// a new press and a release apart from a held button.
    /// </summary>
    bool IsPressed = false;
    /// <summary>
    /// Turned on by the butter tap and turned off once six butter pieces exist; Slicer does nothing
    /// while it is false.
    /// </summary>
    bool IsSlicer = false;

    public GameObject minute, secund, dot, plus, minus, enter, Timer, MiskaGameObject;
    /// <summary>
    /// resultTime is the minute value shown on the fridge timer and only changes in steps of 5.
    /// </summary>
    public int resultTime, egsnum;

    /// <summary>
    /// Stages in the order Tap moves through them; every tap block checks one of these values
    /// before it acts.
    /// </summary>
    public enum Stage
    {
        egs,
        sugar,
        mixer,
        butter,
        salt,
        flour,
        soda,
        lime,
        mixingdough,
        icebox,
        miskainicebox,
        timer,
        miskaouticebox,
        miskaend
    }

    public Stage Action = Stage.egs;

    public static Biscuit Instance
    {
        get; 
        set;
    }

    void Start()
    {
        CamProperties.CamSize.CamStartProperties(Camera.main);
        CamProperties.CamSize.CamProperties(-1.1f, -1.5f, 2, 1, false, 0);

        // Order 1000 on layer "layer0" draws the timer's text meshes above the sprites, which
        // would otherwise hide the digits.
        minute.GetComponent<MeshRenderer>().sortingOrder = 1000;
        secund.GetComponent<MeshRenderer>().sortingOrder = 1000;
        dot.GetComponent<MeshRenderer>().sortingOrder = 1000;

        minute.GetComponent<MeshRenderer>().sortingLayerName = "layer0";
        secund.GetComponent<MeshRenderer>().sortingLayerName = "layer0";
        dot.GetComponent<MeshRenderer>().sortingLayerName = "layer0";

        // Instance, the tap gate, the stage and the butter counter are all reset here because they
        // are static or set from the inspector, and a reloaded scene would otherwise start
        // mid-sequence.
        Instance = this;

        ActiveTap = true;

        Action = Stage.egs;
        EnterCollider = 0;

        // The integer Random.Range excludes its upper bound, so n is 74 to 77 and one of four
        // clips plays. Once that clip's length plus 1 s has passed, the streams are released and
        // "hp-6" follows.
        int n = UnityEngine.Random.Range(74, 78);
        AudioController.PlaySound("hp-" + n);
        DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-" + n, true).length + 1, () =>
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-6");
        });
    }

    /// <summary>
    /// The handler is added on enable and removed on disable, so a disabled or destroyed object
    /// stops getting touch callbacks.
    /// </summary>
    void OnEnable()
    {
        EasyTouch.On_TouchStart += Tap;
    }
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= Tap;
    }

    /// <summary>
    /// The blocks are separate ifs, not an else-if chain, and ActiveTap is tested only once at the
    /// top. A block later in the same call therefore sees any stage that an earlier block has just
    /// set.
    /// </summary>
    void Tap(Gesture gesture)
    {
        if (gesture.pickedObject != null  && ActiveTap== true)
        { 
            #region Яйца
            if (gesture.pickedObject.tag == "egs")
            {
                if(Action == Stage.egs)
                {
                    egsanimcount++;
                    egsList[egsnum].GetComponent<Animator>().Play("egsvmiske" + egsanimcount);
                    gesture.pickedObject.GetComponent<Animator>().Play("egsBiscuit");
                    // Disabling the collider stops the same egg from being picked again, so two
                    // taps must land on two different eggs before the stage becomes sugar.
                    gesture.pickedObject.GetComponent<CircleCollider2D>().enabled = false;
                    Debug.Log(Action);
                    egsnum++;
                    if (egsnum == 2)
                    {
                        Action = Stage.sugar;
                    }
                    ActiveTap = false;
                }
            }
            #endregion

            #region сахар
            if (gesture.pickedObject.tag == "sugar")
            {
                    if (Action == Stage.sugar)
                    {
                        gesture.pickedObject.GetComponent<BoxCollider2D>().enabled = false;
                        SugarAnimator.Play("sugarBiscuit");
                        ActiveTap = false;
                        Action = Stage.mixer;
                    }
            }
            #endregion

            #region Миску на миксер
            if (gesture.pickedObject.name == "mixer")
            {
                
                if (Action == Stage.mixer)
                {
                    Mixer.Play("mixer");
                    ActiveTap = false;
                    Action = Stage.butter;
                    // No delay and no reset: after the inner 1 s wait, the camera tweens over 1 s
                    // to ortho size 2.1 at x -2.2, y -0.83.
                    CamSize(0, 2.1f, -2.2f, 1, false, -0.83f);
                }
            }
            #endregion

            #region Масло 
            if (gesture.pickedObject.name == "maslo")
            
            {
                if (Action == Stage.butter)
                {
                    ActiveTap = false;
                    ButterAnimator.Play("botterBiscuit");
                    // Turning on IsSlicer hands control to Slicer in Update, which stays active
                    // until the butter has been cut into six pieces.
                    lookat.IsKnife = true;
                    IsSlicer = true;
                    Action = Stage.salt;
                    CamSize(0, 1.51f, -2.2f, 1, false, -0.83f);
                }
            }
            #endregion

            #region Соль 
            if (gesture.pickedObject.tag == "sol")
            {

                if (Action == Stage.salt)
                {
                    ActiveTap = false;
                    Salt.Play("saltBiscuit");
                    Action = Stage.flour;
                }
            }
            #endregion

            #region Мука 
            if (gesture.pickedObject.tag == "muka")
            { 
                if (Action == Stage.flour)
                {
                     CamProperties.CamSize.CamProperties(0, 0, 3.8f, 1, false, 0.5f);
                     ActiveTap = false;
                     Flour.Play("flourBiscuit");
                     Action = Stage.soda;
                     GameObject.FindWithTag("flour").GetComponent<Animator>().Play("muka1");
                }
            }
            #endregion

            #region Сода 
            if (gesture.pickedObject.name == "сода")
            {
                if (Action == Stage.soda)
                {
                     CamProperties.CamSize.CamProperties(0, 0, 3.8f, 1, false, 0.5f);
                     ActiveTap = false;
                     Soda.Play("sodaBiscuit");
                     Action = Stage.lime;
                }
            }
            #endregion
            
            #region Лимон 
            if (gesture.pickedObject.name == "лимон")
            {
                if (Action == Stage.lime)
                {   
                     CamProperties.CamSize.CamProperties(0, 0, 3.8f, 1, false, 0.5f);
                     ActiveTap = false;
                     Lime.Play("lime");
                }
            }
            #endregion

            #region Мешаем тесто
            // The same "mixer" object is tapped twice in the sequence, first at Stage.mixer and
            // later at Stage.mixingdough, and the Action check decides which clip plays.
            if (gesture.pickedObject.name == "mixer")
            {
                if (Action == Stage.mixingdough)
                {
                    ActiveTap = false;
                    Mixer.Play("mixingtesto");
                    CamProperties.CamSize.CamProperties(0, 0, 3.8f, 1, false, 0.5f);
                    Action = Stage.icebox;
                }
            }
            #endregion
            
            #region Холодильник
            // Tapping the bowl before the fridge is open only plays a hint sound. The stage stays
            // at icebox until the fridge itself is tapped.
            if (gesture.pickedObject.tag == "miska")
            {
                if (Action == Stage.icebox)
                {
                     
                    Debug.Log("Sna4ala xolod");
                    AudioController.ReleaseStreams();
                    AudioController.PlaySound("hp-100");
                }
            }

            if (gesture.pickedObject.name == "холодильник")
            {
             if (Action == Stage.icebox)
                   {
                       CamProperties.CamSize.CamProperties(-2, -1   , 2, 1, false, 0.5f);
                       ActiveTap = false;
                       Icebox.Play("icedooropen");
                       Action = Stage.miskainicebox;
                   }
              }
                #endregion

                #region Миску в холод
            if (gesture.pickedObject.tag == "miska")
            {
                if (Action == Stage.miskainicebox)
                {
                     CamProperties.CamSize.CamProperties(1, 0, 3.8f, 1, false, 0);
                     ActiveTap = false;
                     Miska.Play("miscainicebox");
                     Action = Stage.timer;
                 }
             }
             #endregion

                 #region Таймер
                 // Plus stops at 25 and minus stops at 0, so from a start of 0 the buttons only
                 // ever produce 0, 5, 10, 15, 20 and 25.
                 if (gesture.pickedObject == plus && Action == Stage.timer)
               {
                 if (resultTime != 25)
                 {
                    AudioController.PlaySound("bip_01");
                    Timers(5);
                 }
               }
               if (gesture.pickedObject == minus && Action == Stage.timer)
               {
                 if (resultTime != 0)
                 {
                    AudioController.PlaySound("bip_02");
                    Timers(-5);
                 }
               }
               // Enter only counts at 25. Action moves on first, so the plus, minus and enter
               // checks stop matching, and then TimerEnd starts the countdown while the digits
               // turn red and the timer shrinks into place over 2 s.
               if (gesture.pickedObject == enter && Action == Stage.timer)
               {
                if (resultTime == 25)
                {
                    AudioController.ReleaseStreams();

                    AudioController.PlaySound("timer");
                    AudioController.PlaySound("hp-49");

                    Action = Stage.miskaouticebox;
                    TimerEnd();
                    minute.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
                    secund.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
                    dot.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
                    enter.GetComponent<SpriteRenderer>().enabled = false;
                    Timer.transform.DOScale(new Vector3(0.0795f, 0.0747f), 2);
                    Timer.transform.DOLocalMove(new Vector3(0.01f, 0.592f), 2);
                    ActiveTap = false;
                }
               }
            #endregion

            #region Забираем миску из холод        
            // The fridge is tapped a second time to reopen it for taking the bowl out; the Action
            // check keeps this apart from the first opening.
            if (gesture.pickedObject.name == "холодильник")
            {
                if (Action == Stage.miskaouticebox)
                {
                    ActiveTap = false;
                    Icebox.Play("icedooropen");
                    Icebox.enabled = true;
                    Action = Stage.miskaend;
                }
            }
        
            // Last step: the bowl moves and scales over 2 seconds, and the oven scene loads only
            // when the scale tween finishes; taps stay closed from here on.
            if (gesture.pickedObject.tag =="miska")
                {
                    if (Action == Stage.miskaend)
                    {
                        ActiveTap = false;
                        Miska.enabled = false;
                        Icebox.enabled = false;
                        MiskaGameObject.transform.DOLocalMove(new Vector3(0.373f, 2.19f), 2);
                        MiskaGameObject.transform.DOScale(new Vector3(0.5085723f, 0.505173f), 2).OnComplete(() =>
                        {
                            SceneLoader.SwitchToScene(Scenes.BiscuitOven);
                        });
                    }
                }
            #endregion
        }
    }
    /// <summary>
    /// Both checks are polled every frame: Slicer acts only while IsSlicer is true, and
    /// ColliderInPan only while EnterCollider is 3 or more.
    /// </summary>
    void Update()
    {
        Slicer();
        ColliderInPan();
    }
   
    /// <summary>
    /// When the button goes down, the cursor's world position becomes point 0 of the line particle
    /// and the line is shown. While it is held, point 1 follows the cursor. When it is released,
    /// every sprite along the segment from pressmouse to the cursor is sliced, the knife sound
    /// plays and the line is reset and hidden.
    /// </summary>
    void Slicer()
    {
        if(IsSlicer == true)
        {
            Vector3 v_mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (Input.GetMouseButton(0))
            {
                if (IsPressed == false)
                {
                    pressmouse = v_mouse;
                    LinePart.GetComponent<LineParticle>().m_Points[0] = new Vector3(pressmouse.x, pressmouse.y, 0.0f);
                    LinePart.SetActive(true);
                }
                IsPressed = true;
            }
            else
            {
                if (IsPressed)
                {
                    SpriteSlicer2D.SliceAllSprites(pressmouse, v_mouse);
                    AudioController.PlaySound("knife");
                    LinePart.GetComponent<LineParticle>().m_Points[0] = new Vector3(0, 0, 0.0f);
                    LinePart.GetComponent<LineParticle>().m_Points[1] = new Vector3(0, 0, 0.0f);
                    LinePart.SetActive(false);

                }
                IsPressed = false;
            }
            LinePart.GetComponent<LineParticle>().m_Points[1] = new Vector3(v_mouse.x, v_mouse.y, 0.0f);
            // The pieces are counted with a tag search every frame while slicing. Once there are
            // at least six, each one is retagged "butterCol" so this check can no longer find it.
            if (GameObject.FindGameObjectsWithTag("bootter").Length >= 6)
            {
                lookat.IsKnife = false;
                IsSlicer = false;
                foreach (var Object in GameObject.FindGameObjectsWithTag("bootter"))
                {
                    print(11111);
                    Object.AddComponent<ColliderEnterPan>();
                    // Each piece is moved under the parent of the object named "миска" and gets a
                    // ColliderEnterPan component. ButterAnimator.Play runs once per piece and
                    // restarts the same state each time.
                    Object.transform.parent = GameObject.Find("миска").transform.parent;
                    ButterAnimator.Play("butterRotateBiscuit");
                    Object.tag = "butterCol";
                }

            }
        }
    }

    #region Таймер
    /// <summary>
    /// Adds the step and then rewrites the minutes text: 5 shows "05", 10 and 15 show with a
    /// leading space, and a value with no branch of its own, such as 20, shows as "20". Reaching 25
    /// also starts TimerConfirm. A result of 65 wraps to 0 and -5 wraps to 60.
    /// </summary>
    void Timers(int min)
    {
        resultTime += min;
        {
            if (resultTime == 0)
            {
                minute.GetComponent<TextMesh>().text = "00";
            }
            else
               if (resultTime == 5)
            {
                minute.GetComponent<TextMesh>().text = "05";
            }
            else
               if (resultTime == 10)
            {
                minute.GetComponent<TextMesh>().text = " 10";
            }
            else
               if (resultTime == 15)
            {
                minute.GetComponent<TextMesh>().text = " 15";
            }
            else if (resultTime == 25)
            {
                TimerConfirm();
                minute.GetComponent<TextMesh>().text = "25";
            }
            else if (resultTime == 65)
            {
                resultTime = 0;
                minute.GetComponent<TextMesh>().text = "00";
            }
            else if (resultTime == -5)
            {
                resultTime = 60;
                minute.GetComponent<TextMesh>().text = "60";
            }
            else
            {
                minute.GetComponent<TextMesh>().text = resultTime.ToString();
            }
        }
    }

    /// <summary>
    /// While resultTime is 25, the digits turn green and the enter sprite blinks by calling this
    /// method again every 0.3 s. The first call that finds another value, for example after minus
    /// takes 25 to 20, turns the digits red, hides enter and schedules nothing more, which ends the
    /// loop.
    /// </summary>
    void TimerConfirm()
    {
        if (resultTime == 25)
        {
            minute.GetComponent<TextMesh>().color = new Color32(0, 255, 0, 255);
            dot.GetComponent<TextMesh>().color = new Color32(0, 255, 0, 255);
            secund.GetComponent<TextMesh>().color = new Color32(0, 255, 0, 255);
            DOVirtual.DelayedCall(0.3f, () =>
            {
                if (enter.GetComponent<SpriteRenderer>().enabled == true)
                {
                    enter.GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    enter.GetComponent<SpriteRenderer>().enabled = true;
                }
                TimerConfirm();
            });
        }
        else
        {
            minute.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
            secund.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
            dot.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
            enter.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    /// <summary>
    /// A countdown that reschedules itself: each pass that finds a non-zero value waits 0.5 s,
    /// takes off 5 and runs again, so 25 needs five passes, about 2.5 s. The pass that finds 0
    /// plays "hp-101" and opens the tap gate.
    /// </summary>
    void TimerEnd()
    {
        if (resultTime != 0)
        {
            DOVirtual.DelayedCall(0.5f, () =>
            {
                Timers(-5);
                TimerEnd();
            });
        }
        if(resultTime == 0)
        {
            AudioController.ReleaseStreams();

            AudioController.PlaySound("hp-101");
            ActiveTap = true;
        }
    }
    #endregion
    /// <summary>
    /// Once three or more pieces have been counted, the butter animation plays, the counter is set
    /// to -100 so this runs once, the tap gate opens, the camera moves and "hp-68" plays.
    /// </summary>
    void ColliderInPan()
    {
        if (EnterCollider >= 3)
        {
            ButterAnimator.Play("butterInPositionBiscuit");
            EnterCollider = -100;
            ActiveTap = true;
            CamSize(0,2,-1.2f, 1, false, -1.48f);
            AudioController.ReleaseStreams();
            
            AudioController.PlaySound("hp-68");
        }
    }

    /// <summary>
    /// After DelayCall seconds, if restart is true the camera first tweens over 1 s back to size 4
    /// at (0.754, 0.135). The 1 s wait before the target tween runs either way, and then size, x
    /// and y tween linearly over TimeTween. The defaults match the reset pose, so a call with no
    /// arguments ends there.
    /// </summary>
    public void CamSize(float DelayCall = 1.5f,float OrthoSizeCam = 4, float PosXCam = 0.754f, float TimeTween = 1, bool restart = true, float PosYCam = 0.135f)
    {
        DOVirtual.DelayedCall(DelayCall, () =>
        {
            if (restart == true)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 4, 1);
                Camera.main.transform.DOMoveX(0.754f, 1).SetEase(Ease.Linear);
                Camera.main.transform.DOMoveY(0.135f, 1).SetEase(Ease.Linear);
            }
            DOVirtual.DelayedCall(1, () =>
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, OrthoSizeCam, TimeTween);

                Camera.main.transform.DOMoveX(PosXCam, TimeTween).SetEase(Ease.Linear);
                Camera.main.transform.DOMoveY(PosYCam, TimeTween).SetEase(Ease.Linear);
            });
        });
    }

}
