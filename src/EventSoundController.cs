/*
 * Responds to named moments in several cooking scenes through public methods that take no
 * arguments. Each one plays voice or effect clips through AudioController, writes stage values on
 * Ekler, Biscuit, BiscuitOven, IceCream, JamStove and JamInBank, moves the camera through
 * CamProperties, or starts DOTween tweens and delayed calls. Most of the shared state lives in
 * static fields of those classes, so what a method does can depend on stage values written earlier
 * by other methods. Methods that go through an Instance property need that scene object to exist
 * when they run. Once-only flags, reset in Awake, stop repeated calls from replaying a line or
 * restarting a step.
 */
using UnityEngine;
using DG.Tweening;

public class EventSoundController : MonoBehaviour {

    public static int countegs;

    /// <summary>
    /// Static, so every instance shares it: once any instance plays the extra line, the others skip
    /// it until an Awake sets the flag back to true.
    /// </summary>
    public static bool IsAddFurther = true;
    public static bool IsAddFurtherShugar = true;

    /// <summary>
    /// Per-instance flags. mixdis lets mixer play its clip once. IsEndFlour is read by both
    /// FlourEnd and flourBiscuit, so whichever of them runs first on this instance uses it up.
    /// </summary>
    bool mixdis = true;
    bool IsEndFlour = true;

    /// <summary>
    /// Runs for each new instance and also re-arms the two static flags, so a new instance can play
    /// the extra lines again even after an earlier one used them.
    /// </summary>
    void Awake()
    {
        IsAddFurther = true;
        IsAddFurtherShugar = true;
        mixdis = true;
        IsEndFlour = true;
    }

// ----------------------------------   Очки_1  -------
    #region Clips
    public void egg01()
    {
        AudioController.PlaySound("egg_01");
    }

    public void egg02()
    {
        AudioController.PlaySound("egg_02");
    }

    public void salt()
    {
        AudioController.PlaySound("salt");
    }

    public void shugar()
    {
        AudioController.PlaySound("shugar");
    }

    public void whitepowder()
    {
        AudioController.PlaySound("whitepowder");
    }

    public void andFurtherwhitepowder()
    {
        // Plays the extra line at most once until reset. It switches the object tagged "peppa" to
        // its talking trigger, waits the clip's length in seconds, looks the object up again and
        // sets it back to idle.
        if (IsAddFurther)
        {
            GameObject.FindWithTag("peppa").GetComponent<Animator>().SetTrigger("idle_talk");
            AudioController.PlaySound("hp-5");
            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-5", true).length, () =>
            {
                GameObject.FindWithTag("peppa").GetComponent<Animator>().SetTrigger("idle");
            });
            IsAddFurther = false;
        }
    }

    public void andFurtherShugar()
    {
        // Same once-only sequence as andFurtherwhitepowder, but guarded by its own static flag so
        // each of the two can fire once.
        if (IsAddFurtherShugar)
        {
            GameObject.FindWithTag("peppa").GetComponent<Animator>().SetTrigger("idle_talk");
            AudioController.PlaySound("hp-5");
            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-5", true).length, () =>
            {
                GameObject.FindWithTag("peppa").GetComponent<Animator>().SetTrigger("idle");
            });
            IsAddFurtherShugar = false;
        }
    }

    public void oil()
    {
        AudioController.PlaySound("oil");
    }

    public void milk()
    {
        AudioController.PlaySound("milk");
    }

    public void cocoa()
    {
        AudioController.PlaySound("cocoa");
    }

    public void lime()
    {
        AudioController.PlaySound("lime");
    }

    public void soda()
    {
        AudioController.PlaySound("soda");
    }

    public void mixer()
    {
        // Only the first call on this instance plays the mixer clip; later calls do nothing.
        if (mixdis == true)
        {
            AudioController.PlaySound("mixer");
            mixdis = false;
        }
    }

    public void form()
    {
        AudioController.PlaySound("form");
    }

    public void owen()
    {
        AudioController.PlaySound("owen");
    }

    public void dough()
    {
        AudioController.PlaySound("dough");
    }

    public void boilin_oil_loop()
    {
        AudioController.PlaySound("boilin_oil_loop");
    }

//-----------------------  Конец Очки_1  -------------

//----------------------   Музыка и анимации Очки_2  -------

    public void WaterEnd()
    {
        Ekler.action = 2;
    }

    public void Glass()
    {
        Ekler.action = 4;
    }

    public void PanStart()
    {
        Ekler.action = 5;
    }

    public void GlassEnd()
    {
        Ekler.action = 7;
        // GlassEnd, SlicerEnd and SaltEnd each pair a fixed stage number with a voice line,
        // calling ReleaseStreams before PlaySound.
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-80");
    }

    public void SlicerEnd()
    {
        Ekler.Instance.CamSize(0, 2.06f, -1.46f, 1, false, 0.19f);
        Ekler.action = 9;
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-68");
    }

    public void SaltEnd()
    {
        Ekler.action = 11;
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-81");
    }

    public void Flour()
    {
        // Moves the stage forward by one per call instead of to a fixed value. Starting from the
        // 18 that FlourEnd sets, three calls reach 21, the value at which FlourEnd plays hp-84.
        Ekler.action = Ekler.action + 1;
    }

    public void FlourEnd()
    {
        // The first call on this instance jumps the stage to 18. The check for 21 runs after that,
        // so the same call cannot match it; only a later call, after Flour has advanced the stage,
        // plays the line.
        if (IsEndFlour)
        {
            IsEndFlour = false;
            Ekler.action = 18;
        }

        if (Ekler.action == 21)
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-84");
        }
    }

    public void Egs()
    {
        Ekler.Instance.EgsAction();

        // Each call raises both egg sprites by 10 sorting orders, and the raises add up: an order
        // of 5 becomes 15, then 25 on the next call. FindChild only searches direct children named
        // "egs1" and "egs2".
        SpriteRenderer image = gameObject.transform.FindChild("egs1").GetComponent<SpriteRenderer>();
        image.sortingOrder = image.sortingOrder + 10;
        SpriteRenderer image2 = gameObject.transform.FindChild("egs2").GetComponent<SpriteRenderer>();
        image2.sortingOrder = image2.sortingOrder + 10;
    }

    public void EndEgs()
    {
        // The flag is set on every call, before any stage check.
        Ekler.IsEgsEnabled = true;

        AudioController.ReleaseStreams();
        // Below stage 30 a line is picked at random. On ints, Random.Range(0, 2) returns 0 or 1
        // and Random.Range(87, 89) returns 87 or 88, so a 1 gives hp-87 or hp-88 and a 0 gives
        // hp-5. At exactly 30 the line hp-84 plays instead, and above 30 no line plays.
        if (Ekler.action < 30)
        {
            if (Random.Range(0, 2) == 1)
            {
                AudioController.PlaySound("hp-" + Random.Range(87, 89));
            }

            else
                AudioController.PlaySound("hp-5");
        }

        if (Ekler.action == 30)
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-84");
        }
    }

    public void EndMixProtein()
    {
        Ekler.action = 31;
    }

    public void DoughEkler1()
    {
        GameObject.Find("DoughEler").GetComponent<Animator>().Play("DoughEkler");
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-90");
    }

    public void DoughEkler2()
    {
        // The second and third dough pieces use the same one-in-two choice between hp-87/hp-88 and
        // hp-5 as EndEgs, but unlike DoughEkler1 they do not call ReleaseStreams first.
        GameObject.Find("DoughEler (1)").GetComponent<Animator>().Play("DoughEkler1");

        if (Random.Range(0, 2) == 1)
        {
            AudioController.PlaySound("hp-" + Random.Range(87, 89));
        }

        else
            AudioController.PlaySound("hp-5");
    }

    public void DoughEkler3()
    {
        GameObject.Find("DoughEler (2)").GetComponent<Animator>().Play("DoughEkler2");

        if (Random.Range(0, 2) == 1)
        {
            AudioController.PlaySound("hp-" + Random.Range(87, 89));
        }

        else
            AudioController.PlaySound("hp-5");
    }

    public void EndSuringe()
    {
        Ekler.action = 35;
    }

    public void OvenTrayEnd()
    {
        Ekler.action = 38;
    }

    public void CloseDoor()
    {
        Ekler.action = 45;
    }

    public void Pena()
    {
        Ekler.action = 48;
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-94");
    }

    public void Pena1()
    {
        Ekler.action = 50;
    }

    public void Pena2()
    {
        Ekler.action = 52;
    }

    public void EndGlaze()
    {
        // Only sets the glaze flag on EklerDecoration; no sound plays here.
        EklerDecoration.IsGlaze = true;
    }
    
//------------------------------  конец Очки_2  ------------------

//---------------------------------  Бисквиты_1  --------------

    public void EndEgsBiscuit()
    {
        // Turns this object's Animator off, then slides the object to a random local X between 0.1
        // and 0.5 over 0.15 s. When egsnum is 2 the line is hp-4; any other value gives hp-5.
        GetComponent<Animator>().enabled = false;
        transform.DOLocalMoveX(Random.Range(0.1f, 0.5f), 0.15f);
        if (Biscuit.Instance.egsnum == 2)
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-4");
        }
        else
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-5");
        }
    }

    public void ActiveTap()
    {
        // Unlocks tapping in both the biscuit and the ice cream classes at once; flourBiscuit,
        // EndUpgradeMixer and bisc1 call it too.
        Biscuit.ActiveTap = true;
        IceCream.ActiveTap = true;
    }

    public void DropSugar()
    {
        // Starts the saxar animation on the object named "sax" and writes a marker to the console.
        GameObject.Find("sax").GetComponent<Animator>().Play("saxar");
        Debug.Log("sssssssss");
    }

    public void EndSugar()
    {
        CamProperties.CamSize.CamProperties(2.14f, -1.4f, 2);
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-52");
    }

    public void EndMixer()
    {
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-80");
    }

    public void EndSalt()
    {
        CamProperties.CamSize.CamProperties(1.57f, -1.48f, 2);
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-54");
    }

    public void flourBiscuit()
    {
        // Uses the same per-instance IsEndFlour flag as FlourEnd. The first call puts the Animator
        // in idle and starts flourBiscuit half a second later. Every later call instead unlocks
        // tapping, moves the camera and plays hp-37.
        if (IsEndFlour)
        {
            GetComponent<Animator>().Play("idle");
            DOVirtual.DelayedCall(0.5f, () =>
            {
                GetComponent<Animator>().Play("flourBiscuit");
            });


            IsEndFlour = false;
        }

        else
        { 
        ActiveTap();
        CamProperties.CamSize.CamProperties(1, -1, 2);
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-37");
        }
    }

    public void Soda()
    {
        Biscuit.Instance.SodaEffect.SetActive(true);
    }

    public void EndSoda()
    {
        CamProperties.CamSize.CamProperties(1, -1, 2);
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-38");
    }

    public void EndLime()
    {
        Biscuit.Instance.Mixer.Play("upgrademixer");
    }

    public void EndUpgradeMixer()
    {
        CamProperties.CamSize.CamProperties(1, -1, 2);
        // Sets the biscuit stage to mixingdough before unlocking taps and playing hp-98.
        Biscuit.Instance.Action = Biscuit.Stage.mixingdough;
        ActiveTap();
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-98");
    }

    public void DoughMix()
    {
        // Removes the object tagged "flour" before the bowl starts its miskamixing animation.
        Destroy(GameObject.FindWithTag("flour"));
        Biscuit.Instance.Miska.Play("miskamixing");
    }

    public void EndMixing()
    {
        CamProperties.CamSize.CamProperties(1.8f, 0f, 3.8f);
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-99");
    }

    public void IceBoxCloseDoor()
    {
        Biscuit.Instance.Icebox.Play("icedoorclose");
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-92");
        // Gives the door animation one second. After that the icebox Animator is turned off, and
        // the timer scales and moves to its new spot over two seconds.
        DOVirtual.DelayedCall(1f, () =>
        {
            Biscuit.Instance.Icebox.enabled = false;
            Biscuit.Instance.Timer.transform.DOScale(new Vector3(0.65f, 0.61f), 2f);
            Biscuit.Instance.Timer.transform.DOLocalMove(new Vector3(-4.13f, 0.592f), 2f);
        });

    }

    public void DoughMachineStart()
    {
        Debug.Log("ddd");
        GameObject.FindWithTag("MachineDough").transform.FindChild("машинка_9").gameObject.SetActive(true);
        GameObject.FindWithTag("MachineDough").GetComponent<Animator>().Play("machine _dough");

    }

    public void DoughMachineEnd()
    {
        CamProperties.CamSize.CamProperties(-5, CamProperties.Pos.X, 1);
        // Shows the "машинка_8" child, which Forms hides again 0.1 s after it shows the cut dough.
        GameObject.Find("доска_0").transform.FindChild("машинка_8").gameObject.SetActive(true);
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-103");
    }

    public void Forms()
    {
        GameObject.Find("доска_0").transform.FindChild("вырезаное тесто").gameObject.SetActive(true);
        BiscuitOven.Instance.biscuit.SetActive(true);
        DOVirtual.DelayedCall(0.1f,()=> 
        {GameObject.Find("доска_0").transform.FindChild("машинка_8").gameObject.SetActive(false);
        });
    }

    public void Testomiska()
    {
        // Hides the "вырезаное тесто" object that Forms showed.
        GameObject.Find("доска_0").transform.FindChild("вырезаное тесто").gameObject.SetActive(false);
    }

    public void FoermsEnd()
    {
        GameObject.Find("доска_0").GetComponent<Animator>().Play("testovmiske");
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-104");
        
    }

    public void bisc1()
    {
        BiscuitOven.Instance.bisc1.SetActive(true);
        BiscuitOven.Instance.biscuit.SetActive(false);
        ActiveTap();
        // When miscacount is 1, the stage becomes miska with line hp-105. Any other value shows
        // the second biscuit, opens the oven and moves to the oven stage with hp-106.
        if (BiscuitOven.Instance.miscacount == 1)
        {
            CamProperties.CamSize.CamProperties(-7f, 2, CamProperties.Pos.X, 2);
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-105");
            BiscuitOven.Instance.Actions = BiscuitOven.Action.miska;
        }
        else
        {
            CamProperties.CamSize.CamProperties(-1.3f, -1, 2);
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-106");
            BiscuitOven.Instance.bisc2.SetActive(true);
            BiscuitOven.Instance.Actions = BiscuitOven.Action.oven;
            GameObject.Find("плита").GetComponent<Animator>().Play("openoven");
            
        }
    }

    public void EndOven()
    {
        // Only when ovencount is 2 does the oven close, the timer scale and move in over one
        // second, and the stage switch to timer. Any other count only plays hp-5.
        if (BiscuitOven.Instance.ovencount == 2)
        {
            CamProperties.CamSize.CamProperties(-4f, 0f, 4);
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-60");
            GameObject.Find("плита").GetComponent<Animator>().Play("closeoven");
            BiscuitOven.Instance.timerOven.transform.DOScale(new Vector3(0.6750183f, 0.6341835f), 1f);
            BiscuitOven.Instance.timerOven.transform.DOLocalMove(new Vector3(1.99f, 0.06f), 1f);
            BiscuitOven.Instance.Actions = BiscuitOven.Action.timer;
        }
        else
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-5");
        }

    }

//-------------------------------конец бисквиты_1-------------

    //-------------------мороженное_1--------------------

    public void VisibleQiwiBlender()
    {
        // VisibleQiwiBlender, VisibleStrawberryBlender and VisibleBananaBlender share one pattern:
        // show the fruit inside the blender, play closeBlender on the blender Animator and say
        // hp-4.
        IceCream.Instance.QiwiInBlender.SetActive(true);
        IceCream.Instance.OpenBleneder.Play("closeBlender");
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-4");

    }

    public void EndSugarIceCream()
    {
        IceCream.Instance.OpenBleneder.Play("closeBlender");
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-111");
    }

    public void EndBlender()
    {
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-112");
    }

    public void EndPour()
    {
        // Three separate checks on the ice cream stage. Strawberry and banana also move the
        // camera; ducts does not. Any other stage only gets logged.
        if (IceCream.Actions == IceCream.Action.strawberry)
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-113");
            IceCream.ActiveTalk = true;
            CamProperties.CamSize.CamProperties(-1.86f, -1.26f, 2.18f);
        }

        if (IceCream.Actions == IceCream.Action.banana)
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-115");
            IceCream.ActiveTalk = true;
            CamProperties.CamSize.CamProperties(-1.86f, -1.26f, 2.18f);
        }

        if (IceCream.Actions == IceCream.Action.ducts)
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-116");
            IceCream.ActiveTalk = true;
        }

        Debug.Log(IceCream.Actions);
    }

    public void sortingdrop()
    {
        // Switches the three drop sprites between sorting order 504 and 351. When IsSortingMix is
        // false, the call lifts them to 504 and sets the flag; the next call restores 351 and
        // clears it, so calls alternate.
        if (IceCream.Instance.IsSortingMix == false)
        {
            transform.FindChild("капля").GetComponent<SpriteRenderer>().sortingOrder = 504;
            transform.FindChild("капля (1)").GetComponent<SpriteRenderer>().sortingOrder = 504;
            transform.FindChild("капля (2)").GetComponent<SpriteRenderer>().sortingOrder = 504;
            IceCream.Instance.IsSortingMix = true;
        }
        else
        {
            IceCream.Instance.IsSortingMix = false;
            transform.FindChild("капля").GetComponent<SpriteRenderer>().sortingOrder = 351;
            transform.FindChild("капля (1)").GetComponent<SpriteRenderer>().sortingOrder = 351;
            transform.FindChild("капля (2)").GetComponent<SpriteRenderer>().sortingOrder = 351;
        }
    }

    public void qiwiGlassScale()
    {
        // glassNum counts the fills of the six glasses and picks the fill sprite: 0–5 use the first,
        // 6–11 the second, 12 and up the third, each with its own target scale and position.
        if (IceCream.Instance.glassNum <= 5)
        {
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1").transform.DOScaleY(0.3065146f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1").transform.DOScaleX(0.6015311f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1").transform.DOLocalMoveY(-0.277f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1").transform.DOLocalMoveX(-0.006f, 1f);
        }
        else if (IceCream.Instance.glassNum > 5 && IceCream.Instance.glassNum <= 11)
        {
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1 (1)").transform.DOScaleY(0.608799f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1 (1)").transform.DOScaleX(0.633598f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1 (1)").transform.DOLocalMoveY(-0.154f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1 (1)").transform.DOLocalMoveX(-0.005f, 1f);
        }
        else if(IceCream.Instance.glassNum > 11)
        {
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1 (2)").transform.DOScaleY(0.7456106f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1 (2)").transform.DOScaleX(0.6599616f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1 (2)").transform.DOLocalMoveY(0.072f, 1f);
            IceCream.Instance.glass[IceCream.Instance.glassNum % 6].transform.FindChild("смузи_1 (2)").transform.DOLocalMoveX(-0.001f, 1f);
        }

        // The counter is incremented after the tweens start, so the next call fills the next
        // glass. With glassNum 7, this call grew "смузи_1 (1)" in glass[1] (7 % 6) and leaves the
        // counter at 8. Values above 17 keep using "смузи_1 (2)" while the index wraps around
        // again.
        IceCream.Instance.glassNum += 1;

    }

    public void VisibleStrawberryBlender()
    {
        IceCream.Instance.StrawberryInBlender.SetActive(true);
        IceCream.Instance.OpenBleneder.Play("closeBlender");
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-4");
    }

    public void VisibleBananaBlender()
    {
        IceCream.Instance.BananaInBlender.SetActive(true);
        IceCream.Instance.OpenBleneder.Play("closeBlender");
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-4");
    }

    //----------------- конец мороженое_1---------------

    //---------------- Варенье_1------------------
    

    public void SugarInBowl()
    {
        // countSugar is static and is not reset here. The first call plays idle, restarts
        // sugarinBowl from normalized time 0 and says hp-149. Every later call says hp-150 and
        // sets the jam stage to WaterInBowl.
        JamStove.countSugar++;
            if (JamStove.countSugar == 1)
            {
                JamStove.Instance.SugarSpoon.Play("idle");
                JamStove.Instance.SugarSpoon.Play("sugarinBowl", -1, 0f);
            AudioController.PlaySound("hp-149");
            }
            else
        {
            AudioController.PlaySound("hp-150");
                JamStove.Action = JamStove.Actions.WaterInBowl;
                
            }
        
        }

    public void WaterGlass()
    {
           JamStove.Instance.Glass.GetComponent<Animator>().Play("watersize");
    }

    public void WaterInJag()
    {
        JamStove.Action = JamStove.Actions.Water;
        AudioController.PlaySound("hp-151");
    }

    public void WaterInBowl()
    {
        // Counts like SugarInBowl. The first call says hp-149 and keeps the WaterInBowl stage.
        // Later calls switch to Fire, show the fire, play the stove clip on this object's
        // AudioSource, and play hp-154 once hp-153's length has passed.
        JamStove.countWater++;
        if (JamStove.countWater == 1)
        {
            print("И ещё");
            AudioController.PlaySound("hp-149");
            JamStove.Action = JamStove.Actions.WaterInBowl;
        }
        else
        {
            print("Bсё готово к варке! Ставим кастрюлю на огонь");
            JamStove.Action = JamStove.Actions.Fire;
            JamStove.Instance.Fire.SetActive(true);
            GetComponent<AudioSource>().clip = LanguageAudio.GetSoundByName("stove");
            GetComponent<AudioSource>().Play();
            AudioController.PlaySound("hp-153");
            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-153", true).length, () =>
            {
                AudioController.PlaySound("hp-154");
            });
        }

    }

    public void WaterBowlSize()
    {
        // Grows the bowl water only while countWater is exactly 1, the value WaterInBowl reaches
        // on its first call.
        if (JamStove.countWater == 1)
        {
            JamStove.Instance.WaterSizeBowl.GetComponent<Animator>().Play("waterBowlSize");
        }
    }

    public void JamInBankSize()
    {
        // CountBank selects the jar from Bank, so it must be a valid index into that array when
        // this runs.
        JamInBank.Instance.Bank[JamInBank.Instance.CountBank].GetComponent<Animator>().Play("jamSize");
    }

    public void JamInBankSizeEnd()
    {
        // Lowers the sorting order of every sprite on the spoon, meaning the spoon object and its
        // active children, by an amount set by CountBank. For 1 the drop is 4 for "water (2)" and
        // 11 for the rest; for 2 it is 2 and 9; for 3 it is 6 and 13. Any other value changes
        // nothing. The drops add up across calls.
        if (JamInBank.Instance.CountBank == 2)
        {
            foreach(SpriteRenderer sprite in JamInBank.Instance.spoonAnimator.gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
                if(sprite.name == "water (2)")
                    sprite.sortingOrder -= 2;
                else
                    sprite.sortingOrder -= 9;
            }
            
        }

        if (JamInBank.Instance.CountBank == 3)
        {
            
            foreach (SpriteRenderer sprite in JamInBank.Instance.spoonAnimator.gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
                if (sprite.name == "water (2)")
                    sprite.sortingOrder -= 6;
                else
                    sprite.sortingOrder -= 13;
            }
        }

        if (JamInBank.Instance.CountBank == 1)
        {
            foreach (SpriteRenderer sprite in JamInBank.Instance.spoonAnimator.gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
                if (sprite.name == "water (2)")
                    sprite.sortingOrder -= 4;
                else
                    sprite.sortingOrder -= 11;
            }
        }

        // Tapping is unlocked after every jar, whatever CountBank is.
        JamInBank.Instance.ActiveTap = true;

        // Up to three closed jars, the line is hp-157. From four on, hp-158 plays and hp-159
        // follows once hp-158's length has passed.
        if (JamInBank.Instance.countClosedBank <= 3)
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-157");
        }
        else
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-158");
            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-158", true).length, () =>
            {
                AudioController.PlaySound("hp-159");
            });
        }
    }


    #endregion

    //------------------- Конец варенье_1 ---------------------
}
