/*
 * Runs the oven scene as a stage machine driven by taps, using BiscuitOven.Actions and the static
 * Biscuit.ActiveTap gate shared with the mixing scene. Tap moves Actions from miska to forms to
 * biscuit. The two tray blocks act only while Actions is oven, and the timer buttons only while it
 * is timer. The timer accepts enter only at 30 and then counts down through TimerEnd, which at
 * zero opens the gate, opens the oven, swaps the biscuit objects and loads the decoration scene 3
 * s later.
 */
using OBTAVEL;
using DG.Tweening;
using UnityEngine;

public class BiscuitOven : MonoBehaviour {

    public static BiscuitOven Instance;
    public Animator miska, forms, oven1, oven2;

    public GameObject biscuit,bisc1,bisc2,timerOven,plus,minus,minute, secund, dot, enter,bisc3,bisc4,par;

    /// <summary>
    /// miscacount records the bowl tap and later picks the biscuit clip. ovencount goes up by one
    /// for each tray placed, and a tray cannot be counted twice because its collider is switched
    /// off.
    /// </summary>
    public int miscacount, ovencount;
    /// <summary>
    /// Minutes shown on the oven timer. The plus and minus checks keep it between 0 and 30 in steps
    /// of 5.
    /// </summary>
    public int resultTime;

    public enum Action
    {
        miska,
        forms,
        biscuit,
        oven,
        timer
    }
    public Action Actions;

    void Start()
    {
        Instance = this;
        Actions = Action.miska;
        // The static gate keeps its value across scene loads, and the mixing scene closes it on
        // its final tap, so it has to be opened again here or no tap would be accepted.
        Biscuit.ActiveTap = true;

        // Order 1000 on "layer0" keeps the timer digits drawn above the scene sprites.
        minute.GetComponent<MeshRenderer>().sortingOrder = 1000;
        secund.GetComponent<MeshRenderer>().sortingOrder = 1000;
        dot.GetComponent<MeshRenderer>().sortingOrder = 1000;

        minute.GetComponent<MeshRenderer>().sortingLayerName = "layer0";
        secund.GetComponent<MeshRenderer>().sortingLayerName = "layer0";
        dot.GetComponent<MeshRenderer>().sortingLayerName = "layer0";

        AudioController.ReleaseStreams();
         AudioController.PlaySound("hp-102");

         CamProperties.CamSize.CamStartProperties(Camera.main);
         CamProperties.CamSize.CamProperties(-7, 2, CamProperties.Pos.X, 2);

    }
    void Update()
    {

    }
    void OnEnable()
    {
        EasyTouch.On_TouchStart += Tap;
    }
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= Tap;
    }
    void Tap(Gesture gesture)
    {
        // Touches that land on a UI element are skipped before any scene object is checked.
        if (!gesture.pickedUIElement)
        {
            if (gesture.pickedObject != null && Biscuit.ActiveTap == true)
            {
                if (gesture.pickedObject.tag == "miska")
                {
                    // The bowl block leaves the miska stage as soon as it runs, so in this method
                    // miscacount can only go from 0 to 1.
                    if (Actions == Action.miska)
                    {
                        miska.Play("miskaDough");
                        Biscuit.ActiveTap = false;
                        Actions = Action.forms;
                        miscacount++;
                    }

                }
                if (gesture.pickedObject.tag == "forms")
                {
                    if (Actions == Action.forms)
                    {
                        forms.Play("form");
                        Biscuit.ActiveTap = false;
                        Actions = Action.biscuit;
                    }

                }

                // This is a reference comparison with the inspector-assigned biscuit object, not a
                // tag or name test like the other blocks.
                if (gesture.pickedObject == biscuit)
                {
                    if (Actions == Action.biscuit)
                    {
                        CamProperties.CamSize.CamProperties(-4, 4, CamProperties.Pos.X, 1);
                        // With one bowl tap recorded the "biscuit" clip plays; any other count
                        // plays "biscuit1".
                        if (miscacount == 1)
                        {
                            biscuit.GetComponent<Animator>().Play("biscuit");
                        }
                        else
                        {
                            biscuit.GetComponent<Animator>().Play("biscuit1");
                        }
                        Biscuit.ActiveTap = false;
                    }
                }

                if (gesture.pickedObject.name == "противень")
                {
                    if (Actions == Action.oven)
                    {
                        // Switching the tray collider off means each of the two trays is placed
                        // and counted only once.
                        gesture.pickedObject.GetComponent<BoxCollider2D>().enabled = false;
                        oven1.Play("oven1");

                        Biscuit.ActiveTap = false;
                        ovencount++;
                    }
                }

                if (gesture.pickedObject.name == "противень1")
                {
                    if (Actions == Action.oven)
                    {
                        gesture.pickedObject.GetComponent<BoxCollider2D>().enabled = false;
                        oven2.Play("oven2");

                        Biscuit.ActiveTap = false;
                        ovencount++;
                    }
                }

                if (gesture.pickedObject == plus)
                {
                    if (Actions == Action.timer)
                    {
                        // Plus is refused at 30 and minus at 0, so from 0 the value only passes
                        // through multiples of 5 up to 30.
                        if (resultTime != 30)
                        {
                            Timers(5);
                            AudioController.PlaySound("bip_01");

                        }
                    }
                }
                if (gesture.pickedObject == minus)
                {
                    if (Actions == Action.timer)
                    {
                        if (resultTime != 0)
                        {
                            AudioController.PlaySound("bip_02");
                            Timers(-5);
                        }
                    }
                }
                if (gesture.pickedObject == enter)
                {
                    if (Actions == Action.timer)
                    {
                        // Enter only counts at exactly 30. The gate is closed before TimerEnd
                        // starts, so the buttons stay inert until the countdown reaches zero.
                        if (resultTime == 30)
                        {
                            AudioController.PlaySound("timer");

                            // The buttons stay closed while the oven counts down.
                            Biscuit.ActiveTap = false;
                            TimerEnd();
                            minute.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
                            secund.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
                            dot.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
                            enter.GetComponent<SpriteRenderer>().enabled = false;
                            // Over 2 s the timer shrinks and moves to its spot while the digits
                            // stay red.
                            timerOven.transform.DOScale(new Vector3(0.05904626f, 0.05547431f), 2);
                            timerOven.transform.DOLocalMove(new Vector3(2.679f, -0.779f), 2);
                            AudioController.ReleaseStreams();

                            AudioController.PlaySound("hp-49");
                        }
                    }
                }
            }
        }
    }

    #region Таймер
    /// <summary>
    /// Adds the step and then sets the text: 5 shows "05", 10 and 15 show with a leading space, and
    /// values with no branch of their own, such as 20 and 30, show as plain numbers. 65 wraps to 0
    /// and -5 wraps to 60. The check for 30 comes after the text update, so a 30 reached by either
    /// button starts TimerConfirm.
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
            if (resultTime == 30)
            {
                TimerConfirm();
            }
        }
    }

    /// <summary>
    /// While resultTime is 30, the digits turn green and the enter sprite blinks by rescheduling
    /// this method every 0.3 s. The first pass that finds another value turns the digits red, hides
    /// enter and stops the loop.
    /// </summary>
    void TimerConfirm()
    {
        if (resultTime == 30)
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
    /// Each 0.5 s step lowers the time by 5. At zero it sets the tap gate true again, opens the
    /// oven, swaps the biscuit sprites and switches scene 3 s later.
    /// </summary>
    void TimerEnd()
    {
        if (resultTime != 0)
        {
            // Starting from 30, six passes of 0.5 s, about 3 s, bring the value to 0, and the next
            // pass takes the zero branch below.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                Timers(-5);
                TimerEnd();
            }
            );
        }
        if (resultTime == 0)
        {
            Biscuit.ActiveTap = true;
            // The oven is found by name on each zero pass. bisc3, bisc4 and par are shown in place
            // of bisc1 and bisc2 before the 3 s wait for the scene switch.
            GameObject.Find("плита").GetComponent<Animator>().Play("openoven");
            bisc3.SetActive(true);
            bisc1.SetActive(false);
            bisc4.SetActive(true);
            par.SetActive(true);
            bisc2.SetActive(false);
            DOVirtual.DelayedCall(3, () =>
            {
                SceneLoader.SwitchToScene(Scenes.BiscuitDecoration);
            });
        }
    }
    #endregion
}
