/*
 * Runs a step-by-step jam-cooking scene as a state machine on the static Action field. EasyTouch
 * taps and swipes are matched against the picked object and the current Action, and most steps set
 * the next Action inside a tween's completion callback, so a step only unlocks once its animation
 * ends. FruitBank and FruitBowl report whether the bank or colander still holds fruit, and
 * startPos passes the turn from the first to the second. Stirring fades the listed fruit, tints
 * the bowl water and then calls Timer, which spins a clock and loads the JamInBank scene.
 */
using OBTAVEL;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL_Prototype;
using UnityEngine.SceneManagement;

public class JamStove : MonoBehaviour
{
    /// <summary>
    /// Scene steps; None is a blocking state used while a tween runs, so taps match no branch.
    /// </summary>
    public enum Actions
    {
        Bank, Valve, Colander, ValveEnd, ColanderInBowl, Sugar , WaterInBowl,  Water, Fire, Drag, Timer, None
    }
    /// <summary>
    /// Set in Awake to the latest instance of the component.
    /// </summary>
    public static JamStove Instance;

    public GameObject Bank, Water, Valve, Colander, ColanderUp, ColanderHelp, Sugar , Glass, Jug,
        WaterSizeBowl, BubllesGameObject, Spoon,Fire,Bowl, Hour, Minutes, Secund, InstBubble, TimerHour, BubblePop;
    public Animator SugarSpoon;
    [HideInInspector]public bool startPos, colanderStart, fruitColander, IsBubble;
    /// <summary>
    /// Static, so values survive scene reloads; Awake resets both to 0.
    /// </summary>
    public static int countSugar, countWater;
    public static List<GameObject> FruitList = new List<GameObject>();
    /// <summary>
    /// Set to 1 after the first FruitColorBowl call, so the fade and tint start at most once per
    /// instance.
    /// </summary>
    private int countFruitColor;
    public static Actions Action;

    /// <summary>
    /// Static state is reset here because it would otherwise keep the values from a previous visit
    /// to the scene.
    /// </summary>
    void Awake()
    {
        Instance = this;
        Action = Actions.Bank;
        countSugar = 0;
        countWater = 0;
        // The inspector value for Bank is replaced by the object tagged "bank", placed at the same
        // point FruitBank later returns it to.
        Bank = GameObject.FindWithTag("bank");
        Bank.transform.position = new Vector3(0.665f,-0.085f,-1);
    }

    void Start()
    {
        AudioController.PlaySound("hp-142");
        // GetSoundByName's clip length is the wait, so hp-143 starts as hp-142 ends.
        DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-142", true).length, () =>
        {
            AudioController.PlaySound("hp-143");
        });
        // Fruit that reached the jar in the jam scene are already listed; fruit of an earlier round are gone.
        FruitList.RemoveAll(fruit => !fruit);
        CamProperties.CamSize.CamStartProperties(Camera.main);
        CamProperties.CamSize.CamProperties(2,2,CamProperties.Pos.X,1);
    }

    void Update()
    {
    MouseDownDEtection();
    }
    void OnEnable()
    {
        // Unsubscribed in OnDisable so a disabled or destroyed instance no longer receives
        // gestures.
        EasyTouch.On_TouchStart += Tap;
        EasyTouch.On_Swipe += Swipe;
    }
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= Tap;
        EasyTouch.On_Swipe -= Swipe;
    }
    private void Tap(Gesture gesture)
    {
        print(Action);
        print(gesture.pickedObject);
        // The branches below are separate ifs, not else-ifs, so one tap is checked against every
        // step in turn.
        if (gesture.pickedObject == Bank && Action == Actions.Bank)
        {
            // Moves the bank over two seconds, then tilts it 245 degrees to pour; the pour ends
            // the step through FruitBank, not here.
            Bank.transform.DOMove(new Vector3(2.3f, 0.611f,-1), 2).OnComplete(() =>
            {
                Bank.transform.DORotate(new Vector3(0, 0, 245), 1).SetEase(Ease.Linear);
                GetComponent<AudioSource>().Play();
            }).SetEase(Ease.Linear);
        }
        if (gesture.pickedObject == Valve && Action == Actions.Valve)
        {
            // None blocks repeat taps on the valve until the rotation's callback opens the
            // Colander step.
            Action = Actions.None;
            Valve.transform.DORotate(new Vector3(0, 0, 180), 1).OnComplete(() =>
            {
                GetComponent<AudioSource>().clip = LanguageAudio.GetSoundByName("tap", false);
                GetComponent<AudioSource>().Play();
                AudioController.PlaySound("hp-145");
                Action = Actions.Colander;
                
                Water.SetActive(true);
                Colander.transform.DOMoveX(3.06f, 1);
     
            });
        }
        // Not tied to a picked object: any tap in this step shakes the colander.
        if (Action == Actions.Colander)
        {
            GetComponent<AudioSource>().clip = LanguageAudio.GetSoundByName("plop", false);
            GetComponent<AudioSource>().Play();
            ColanderUp.SetActive(true);
            // At the low stop (y -0.258) the colander jumps up and fruit get velocity 5 upward; at
            // the high stop (0.268) it drops and fruit get -2. A tap while it is between the stops
            // only plays the sound.
            if (Colander.transform.position.y <= -0.258f)
            {
                Colander.transform.DOMoveY(0.268f, 0.1f);
                FruitColander(5);
            }
            else if (Colander.transform.position.y >= 0.268f)
            {
                Colander.transform.DOMoveY(-0.258f, 0.1f);
                FruitColander(-2);
            }

            // Each tap schedules its own ten-second call; colanderStart lets only the first to
            // fire park the colander and open ValveEnd.
            DOVirtual.DelayedCall(10, () =>
            {
                if (!colanderStart)
                {
                    AudioController.PlaySound("hp-146");
                    colanderStart = true;
                    Colander.transform.DOMoveX(2.426f, 1);
                    Colander.transform.DOMoveY(-0.258f, 0.1f);
                    Action = Actions.ValveEnd;
                }
            }
            );
        }
        if (gesture.pickedObject == Valve && Action == Actions.ValveEnd)
        {
            GetComponent<AudioSource>().clip = LanguageAudio.GetSoundByName("tap", false);
            GetComponent<AudioSource>().Play();
            Valve.transform.DORotate(new Vector3(0, 0, 0), 1).OnComplete(() =>
            {
                // Turning loop off lets the current sound and particle cycle finish instead of
                // cutting them.
                Water.GetComponent<AudioSource>().loop = false;
                Water.GetComponent<ParticleSystem>().loop = false;
                Action = Actions.ColanderInBowl;
                AudioController.PlaySound("hp-147");
            });
        }
        if (gesture.pickedObject == Colander && Action == Actions.ColanderInBowl)
        {
            CamProperties.CamSize.CamProperties(-3.3f, 0.7f, 2.5f, 1);
            Debug.Log("ddd");
            // Moves in two legs above the bowl, then flips and tilts the colander so fruit fall;
            // FruitBowl ends the step once no tagged fruit remain.
            Colander.transform.DOMove(new Vector3(0.75f, 1.48f,-1), 1).OnComplete(() =>
            {
                Colander.transform.DOMove(new Vector3(-2.841f, 1.809f,-1), 1.5f).OnComplete(() =>
                {
                    ColanderHelp.GetComponent<PolygonCollider2D>().enabled = false;
                    ColanderUp.SetActive(false);
                    fruitColander = true;
                    Colander.transform.DORotate(new Vector3(0, 180, 350), 1);
                    GetComponent<AudioSource>().clip = LanguageAudio.GetSoundByName("Fruit_fall", false);
                    GetComponent<AudioSource>().Play();
                    
                }).SetEase(Ease.Linear);
            }).SetEase(Ease.Linear);
        }
        if (gesture.pickedObject == Sugar && Action == Actions.Sugar)
        {
            SugarSpoon.Play("sugarinBowl");
        }
        // countWater picks the pour animation: 0 plays the first, 1 the second, any other count
        // plays nothing.
        if (gesture.pickedObject == Glass || gesture.pickedObject == Jug)
        {
            if (Action == Actions.WaterInBowl)
            {
                if (countWater == 0)
                {
                    Jug.GetComponent<Animator>().Play("waterinGlass");
                }
                else if (countWater == 1)
                {
                    Jug.GetComponent<Animator>().Play("waterinGlass2");
                }      
            }
        }
        if (gesture.pickedObject == Glass && Action == Actions.Water)
        {
            Glass.GetComponent<Animator>().Play("waterbowl");
        }
        else if(gesture.pickedObject == Jug && Action == Actions.Water)
        {
            print("В графине воды слишком много");
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-152");
        }
        if (gesture.pickedObject == Bowl && Action == Actions.Fire)
        {
            Bowl.transform.DOMoveX(-0.883f, 2);
            Action = Actions.Drag;
        }
        // The null check comes first because a tap on empty space has no picked object to read a
        // tag from.
        if (gesture.pickedObject && gesture.pickedObject.tag == "bubble")
        {
            InstBubble = gesture.pickedObject;
            // InstBubble is overwritten by the next tap, so the delayed Destroy keeps this bubble.
            GameObject bubble = InstBubble;
            gesture.pickedObject.transform.DOScale(0, 0.2f).OnComplete(() =>
            {
                DOVirtual.DelayedCall(1, () => { Destroy(bubble); });
            });
            // Turns on the bubble's child "Particle System" right away, while the shrink runs.
            InstBubble.gameObject.transform.FindChild("Particle System").gameObject.SetActive(true);
        }
    }
    private void Swipe(Gesture gesture)
    {
        // Swipe is polled with drag gestures; a nonzero angle counts as stirring, a zero angle
        // stops the spoon.
        if (Action == Actions.Drag)
        {
            
            if (gesture.GetSwipeOrDragAngle() != 0)
            {
                Spoon.GetComponent<Animator>().Play("dragspoon");
                Spoon.GetComponent<Animator>().speed = 1;
                Spoon.GetComponent<PointEffector2D>().forceMagnitude = -20;
                // Only the first stirring swipe does anything in FruitColorBowl, because of
                // countFruitColor.
                FruitColorBowl();
                // IsBubble stops each swipe from starting another spawn chain; MouseDownDEtection
                // clears it on release.
                if (IsBubble == false)
                {
                    IsBubble = true;
                    InstatiateBubles();
                }

                if (BubblePop && !BubblePop.activeSelf)
                {
                    BubblePop.SetActive(true);
                }

            }
            else if (gesture.swipe == EasyTouch.SwipeType.None || gesture.GetSwipeOrDragAngle() == 0)
            {
                Spoon.GetComponent<Animator>().speed = 0;
                Spoon.GetComponent<PointEffector2D>().forceMagnitude = 0;
            }
        }
    }
    /// <summary>
    /// While the mouse button is held, picks one random delay of 0 to 2.1 seconds, spawns a bubble
    /// at a random x on each of the two loops, then calls itself again; the chain stops at the
    /// first check after release.
    /// </summary>
    private void InstatiateBubles()
    {
        if (Input.GetMouseButton(0))
        {
            DOVirtual.DelayedCall(Random.Range(0f, 2.1f), () =>
                {
                    Instantiate(BubllesGameObject, new Vector3(Random.Range(-1.483f, -0.288f), 0, 0), Quaternion.identity);
                }).SetLoops(2)
                .OnComplete(() =>
                {
                    InstatiateBubles();
                });
        }
    }
    private void MouseDownDEtection()
    {
        // GetMouseButtonUp is true only in the frame of release, so this runs once per release.
        if (Input.GetMouseButtonUp(0) && !Input.GetMouseButton(0))
        {
            Spoon.GetComponent<Animator>().speed = 0;
            Spoon.GetComponent<PointEffector2D>().forceMagnitude = 0;
            IsBubble = false;
        }
    }
    /// <summary>
    /// speed is the vertical velocity given to every object tagged "fruitDurshlag" under the
    /// colander, the colander included if it carries the tag.
    /// </summary>
    public void FruitColander(int speed)
    {
        
        Transform[] children = Colander.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.tag == "fruitDurshlag")
            {
                child.GetComponent<Rigidbody2D>().velocity = new Vector2(0,speed);
            }
        }
  
    }
    /// <summary>
    /// Returns true while any "fruitDurshlag" object is left. Once none remain it runs the return
    /// move only if startPos is set and clears it, so this can only follow FruitBank's return, and
    /// further empty calls do nothing.
    /// </summary>
    public bool FruitBowl()
    {
        
        Transform[] children = Colander.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.tag == "fruitDurshlag")
            {
                return true;
            }
        }
        if (startPos)
        {
            startPos = false;
            Colander.transform.DORotate(new Vector3(0, 180.0003f, -81.8124f),1).OnComplete(() =>
            {
                Debug.Log("Ssss");
                Colander.transform.DOMove(new Vector3(2.583f, -0.258f,-1),2).OnComplete(() =>
                {
                    Action = Actions.Sugar;
                    AudioController.PlaySound("hp-148");
                }).SetEase(Ease.Linear);
            }).SetEase(Ease.Linear);
        }

        return false;
    }
    /// <summary>
    /// Returns true while any "fruit" object is under the bank. The first empty call sets startPos
    /// and returns the bank upright to its Awake position, then opens the Valve step.
    /// </summary>
    public bool FruitBank()
    {
        Transform[] children = Bank.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.tag == "fruit")
            {
                return true;
            }
        }
        if (!startPos) 
        {
            startPos = true;
            Bank.transform.DORotate(new Vector3(0, 0, 0), 1).OnComplete(() =>
            {
                Debug.Log("Ssss");
                Bank.transform.DOMove(new Vector3(0.665f, -0.085f, -1),2).OnComplete(() =>
                {
                    
                    Action = Actions.Valve;
                    AudioController.PlaySound("hp-144");
                }).SetEase(Ease.Linear);
            }).SetEase(Ease.Linear);
            
        }
        return false;
    }
    
    public void FruitColorBowl()
    {
        if (countFruitColor != 1)
        {
            foreach (GameObject gm in FruitList)
            {
                // The target alpha is one lower than the current one, so over ten seconds each
                // fruit fades to fully clear before being destroyed.
                gm.GetComponent<SpriteRenderer>().DOColor(new Color(gm.GetComponent<SpriteRenderer>().color.r, gm.GetComponent<SpriteRenderer>().color.g, gm.GetComponent<SpriteRenderer>().color.b, gm.GetComponent<SpriteRenderer>().color.a - 1), 10).OnComplete(() =>
                {
                    Destroy(gm);
                    // The first fade to finish clears the list; the others were already captured
                    // by their own callbacks and are still destroyed.
                    FruitList.Clear();
                });
            }
            // The water tint also takes ten seconds, and its end starts the clock and sets Action
            // to Timer.
            WaterSizeBowl.GetComponent<SpriteRenderer>().DOColor(new Color32(231, 119, 200, 255), 10).OnComplete(() => { Timer(); Action = Actions.Timer; } );         
        }
        countFruitColor = 1;
        }
    public void Timer()
    {
        // Passes CamSize's stored position and size back with a one-second duration.
        CamProperties.CamSize.CamProperties(CamProperties.CamSize.CamPosX, CamProperties.CamSize.CamPosY, CamProperties.CamSize.CamOrthoSize, 1);
        DOVirtual.DelayedCall(1, () =>
        {
        TimerHour.transform.DOScale(1.75f, 2).OnComplete(() =>
            {
                GetComponent<AudioSource>().clip = LanguageAudio.GetSoundByName("Clock", false);
                GetComponent<AudioSource>().Play();
                // Over five seconds the second hand makes 48 turns (17280 / 360), the minute hand
                // 2 turns (720 / 360) and the hour hand 60 degrees, two hours on a 12-hour dial.
                // FastBeyond360 is needed so the turns past 360 are kept.
                Secund.transform.DORotate(new Vector3(0, 0, -17280), 5, RotateMode.FastBeyond360).SetEase(Ease.Linear); 
                Minutes.transform.DORotate(new Vector3(0, 0, -720), 5, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                Hour.transform.DORotate(new Vector3(0, 0, -60), 5).OnComplete(() =>
                {
                    // After three seconds, hp-155 plays and the scene changes once its clip length
                    // has passed.
                    DOVirtual.DelayedCall(3, () =>
                    {
                        Debug.Log("next scene");
                        AudioController.PlaySound("hp-155");
                        DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-155", true).length, () =>
                        {
                            SceneLoader.SwitchToScene(Scenes.JamInBank);
                        });
                    }).SetEase(Ease.Linear);
                });
            }); 
        });
    }

}
