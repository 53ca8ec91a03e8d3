/*
 * Runs a tap-by-tap ice lolly recipe as a state machine on the static Actions value. Kiwi, sugar
 * and blender taps mix and pour one fruit at a time, and the same loop runs for strawberry and
 * banana. Ducts and sticks then go into the glasses, the glasses go into the icebox, a clock is
 * set and counted down, and the lollies are carried off to the Eating scene. Tap receives
 * EasyTouch touches, and each branch checks both the picked object's tag and the current Actions
 * before acting. Steps clear ActiveTap while they animate, and DOTween callbacks or the timer code
 * set it back.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;
using Sweet;

public class IceCream : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static IceCream Instance;

    /// <summary>
    /// When false, Tap ignores every touch. AttachThirdDuct, AttachThirdStick, ShrinkThirdGlass and
    /// TimerEnd at 0:00 set it true again here.
    /// </summary>
    public static bool ActiveTap;
    /// <summary>
    /// Gates the strawberry-stage hint voice, and is cleared once the strawberry is tapped.
    /// </summary>
    public static bool ActiveTalk;

    public Animator QiwiAnimator;
    public Animator OpenBleneder;
    public Animator SugarAnimator;
    public Animator StrawberryAnimator;
    public Animator BananaAnimator;
    public Animator IceBoxAnimator;

    public GameObject QiwiInBlender;
    public GameObject StrawberryInBlender;
    public GameObject BananaInBlender;

    /// <summary>
    /// Plus and Minus step the clock by 15, Enter starts the countdown, and TimerIce is the clock
    /// object tweened in and out of view.
    /// </summary>
    public GameObject Plus, Minus, Enter, TimerIce;

    /// <summary>
    /// Minutes shows the hour field and Secund shows resultTime; Dot is only recoloured.
    /// </summary>
    public TextMesh Minutes;
    public TextMesh Secund;
    public TextMesh Dot;

    /// <summary>
    /// Indexes 0 to 2 receive the ducts. Indexes 5, 4 and 3 receive sticks 0, 1 and 2, and are the
    /// glasses carried into the icebox and later off screen.
    /// </summary>
    public GameObject[] glass;
    public GameObject[] ducts;
    public GameObject[] stics;
    public GameObject[] iceCream;

    public bool IsSortingMix;

    public bool IsStics, IsDucts, IsIceBox;

    /// <summary>
    /// Stages in the order they first occur; sugar, mixing and drop repeat once for each fruit.
    /// </summary>
    public enum Action { qiwi, sugar, mixing, drop, strawberry, banana, ducts, sticks, icebox, timers, icecreambox, icecream };
    public static Action Actions;

    /// <summary>
    /// countMix counts sugar taps (1 kiwi, 2 strawberry, 3 banana) and picks the mixing and pouring
    /// animations. hour and resultTime are the clock's hour part and its 15-step minute part, both
    /// set by Timers.
    /// </summary>
    public int glassNum, countMix, resultTime, hour;
   
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {

        CamProperties.CamSize.CamStartProperties(Camera.main);
        CamProperties.CamSize.CamProperties(-1.86f, -1.26f, 2.18f, 1f, false, 0f);

        ActiveTap = true;

        Actions = Action.qiwi;

        // Timer digits get sortingOrder 1000 on layer0, so they draw over lower-ordered renderers
        // on that layer.
        Minutes.GetComponent<MeshRenderer>().sortingOrder = 1000;
        Secund.GetComponent<MeshRenderer>().sortingOrder = 1000;
        Dot.GetComponent<MeshRenderer>().sortingOrder = 1000;
		
		Minutes.GetComponent<MeshRenderer> ().sortingLayerName = "layer0";
		Secund.GetComponent<MeshRenderer> ().sortingLayerName = "layer0";
		Dot.GetComponent<MeshRenderer> ().sortingLayerName = "layer0";


        // The integer overload of Random.Range excludes its upper bound, so the opening line is
        // one of hp-74 to hp-77.
        numberStartSound = Random.Range(74, 78);
        AudioController.PlaySound("hp-" + numberStartSound);
        // Waits for the opening clip plus 1 s, then plays hp-108. The OnComplete runs at the end
        // of that same delay, waits the length of hp-108, and plays hp-109 only if isStartSound is
        // still true, meaning the player has not yet tapped during the kiwi stage.
        DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-" + numberStartSound, true).length + 1f, delegate ()
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-108");
        }).OnComplete(delegate ()
        {
            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-108", true).length, delegate ()
            {
                if (isStartSound)
                {
                    AudioController.ReleaseStreams();
                    AudioController.PlaySound("hp-109");
                    
                }
			
			});
		});
    }
	/// <summary>
	/// Kept so the chosen clip's length can be looked up for the first delay.
	/// </summary>
	private int numberStartSound;
    
	/// <summary>
	/// Sticks and ducts can be done in either order. This poll moves to the icebox stage on the
	/// first frame both flags are set, which can be before the attach tweens end, so ActiveTap may
	/// still be false at that point.
	/// </summary>
	void Update () {
		if (Actions == Action.ducts)
			if (IsStics && IsDucts) 
			{
				Actions = Action.icebox;
				CamProperties.CamSize.CamProperties(3.22f, -0.97f, 2.18f, 1f, false, 0f);
				AudioController.ReleaseStreams ();
                AudioController.PlaySound ("hp-119");
              
			}
	}
	/// <summary>
	/// Cleared by any tap in the kiwi stage, which cancels the pending hp-109 prompt from Start.
	/// </summary>
	private bool isStartSound = true;
	/// <summary>
	/// Subscribing here and removing the handler in OnDisable keeps a disabled object from
	/// receiving touches. It also means re-enabling does not add a second handler.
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
	/// Each block below is a separate if, so one tap is tested against every stage in turn. A block
	/// that advances Actions can only trigger a later block if the same tag also matches that later
	/// block's test.
	/// </summary>
	void Tap(Gesture gesture)
	{
		
		// Touches on empty space, or any touch while ActiveTap is false, are dropped entirely,
		// hints included.
		if(gesture.pickedObject != null && ActiveTap)
		{
			Debug.Log ("!ActiveTap");
			// The kiwi must go first. Its collider is turned off so it cannot be picked again, and
			// isStartSound is cleared so Start's delayed prompt is skipped.
			if(gesture.pickedObject.tag == "qiwi" && Actions == Action.qiwi)
			{	Debug.Log ("sss");
				ActiveTap = false;
				QiwiAnimator.Play("Qiwi");
				QiwiAnimator.GetComponent<BoxCollider2D>().enabled = false;
				OpenBleneder.Play("openBlender");
                Actions = Action.sugar;
				isStartSound = false;
			}else if(Actions == Action.qiwi)
			{
				Debug.Log ("sss");
				Debug.Log ("Сначала Киви");
				AudioController.ReleaseStreams();
				isStartSound = false;
				AudioController.PlaySound("hp-110");
			}

			if(gesture.pickedObject.tag == "sugar" && Actions == Action.sugar)
			{	Debug.Log ("sss");
				SugarAnimator.Play("sugarinBlender");
				OpenBleneder.Play("openBlender");
				ActiveTap = false;
				// countMix is only incremented, going 1, 2, 3 over the three sugar taps. It is
				// what later tells the mixing and drop blocks which fruit is in the blender.
				countMix ++;
				Actions = Action.mixing;
			}
				
			if(gesture.pickedObject.tag == "blender" && Actions == Action.mixing)
			{	Debug.Log ("sss");
				// For example, the second sugar tap makes countMix 2, so the blender tap plays
				// mixingStrawberry. After the third mix, the sugar collider is turned off so sugar
				// can no longer be picked.
				if(countMix ==1)
					OpenBleneder.Play("mixingQiwi");
				
				else if (countMix == 2)
					OpenBleneder.Play("mixingStrawberry");

				else if (countMix == 3)
				{
					OpenBleneder.Play("mixingBanana");
					GameObject.FindGameObjectWithTag("sugar").GetComponent<BoxCollider2D>().enabled = false;
				}
				ActiveTap = false;
				Actions = Action.drop;
			}
			else if(gesture.pickedObject.tag == "blender" && Actions == Action.drop || (gesture.pickedObject.tag == "ice" ||gesture.pickedObject.tag == "glass") && Actions == Action.drop)
			{	Debug.Log ("sss");
				ActiveTap = false;
				CamProperties.CamSize.CamProperties(1.31f, -1.26f, 2.18f, 1f, false, 0f);

				if(countMix == 1)
				{	Debug.Log ("sss");
					OpenBleneder.Play("QiwiPour");
					Actions = Action.strawberry;
				}else if(countMix == 2)
				{	Debug.Log ("sss");
					OpenBleneder.Play("strawberryPour");
					StrawberryInBlender.SetActive(false);
					Actions = Action.banana;
				}else if(countMix == 3)
				{	Debug.Log ("sss");
					OpenBleneder.Play("bananaPour");
					BananaInBlender.SetActive(false);
					Actions = Action.ducts;
					OpenBleneder.GetComponent<BoxCollider2D>().enabled = false;
				}
			}
				

			// Loops back to the sugar stage, so the next sugar tap makes countMix 2. Clearing
			// ActiveTalk stops the hp-114 hint below.
			if(gesture.pickedObject.tag == "strawberry" && Actions == Action.strawberry)
			{	Debug.Log ("sss");
				QiwiInBlender.SetActive(false);
				StrawberryInBlender.SetActive(false);
				StrawberryAnimator.GetComponent<BoxCollider2D>().enabled = false;
				StrawberryAnimator.Play("strawberry");
				OpenBleneder.Play("openBlender");
				ActiveTap = false;
                Actions = Action.sugar;
				ActiveTalk = false;

			}else if(Actions == Action.strawberry && ActiveTalk)
			{	Debug.Log ("sss");
				AudioController.ReleaseStreams();
				AudioController.PlaySound("hp-114");
			}
			// The same loop for the banana, which leads to countMix 3.
			if(gesture.pickedObject.tag == "banana" && Actions == Action.banana)
			{	Debug.Log ("sss");
				QiwiInBlender.SetActive(false);
				StrawberryInBlender.SetActive(false);
				BananaAnimator.Play("banana");
				BananaAnimator.GetComponent<BoxCollider2D>().enabled = false;
				OpenBleneder.Play("openBlender");
				ActiveTap = false;
                Actions = Action.sugar;
			}

			// This is the first hop of each duct; MoveFirst/Second/ThirdDuctToGlass continue it
			// when the tween ends. All three colliders go off, so the group is taken once. hp-117
			// plays only if the sticks are not done yet.
			if(gesture.pickedObject.tag == "ducts" && (Actions == Action.ducts))
			{	Debug.Log ("sss");
				IsDucts = true;
				ActiveTap = false;
				if(!IsStics)
				{
					
					AudioController.ReleaseStreams();
					AudioController.PlaySound("hp-117");
					Debug.Log ("дальше палочки");
				}
				ducts[0].GetComponent<BoxCollider2D>().enabled = false;
				ducts[1].GetComponent<BoxCollider2D>().enabled = false;
				ducts[2].GetComponent<BoxCollider2D>().enabled = false;

				ducts[0].transform.DOLocalMove(new Vector3(1.048f,3.278f),1).OnComplete(MoveFirstDuctToGlass);

				
				ducts[1].transform.DOLocalMove(new Vector3(2.466f, 3.445f),1).OnComplete(MoveSecondDuctToGlass);
				
				ducts[2].transform.DOLocalMove(new Vector3(3.621f, 3.662f),1).OnComplete(MoveThirdDuctToGlass);
			}
				

			// Mirrors the ducts block. hp-118 plays only if the ducts are still left, and the two
			// flags together let Update move on.
			if(gesture.pickedObject.tag == "stics" && Actions == Action.ducts)
			{	Debug.Log ("sss");
				ActiveTap = false;
				
				IsStics = true;
				if(!IsDucts)
				{
					Debug.Log ("дальше трубочки");
					AudioController.ReleaseStreams();
					AudioController.PlaySound("hp-118");
				}
				stics[0].GetComponent<BoxCollider2D>().enabled = false;
				stics[1].GetComponent<BoxCollider2D>().enabled = false;
				stics[2].GetComponent<BoxCollider2D>().enabled = false;

				
				stics[0].transform.DOLocalMove(new Vector3(1.107f,2.29f),1).OnComplete(MoveFirstStickToGlass);

                
                stics[1].transform.DOLocalMove(new Vector3(3.967f,3.018f),1).OnComplete(MoveSecondStickToGlass);

                
                stics[2].transform.DOLocalMove(new Vector3(5.72f,3.06f),1).OnComplete(MoveThirdStickToGlass);

			}

			// The first icebox tap plays the door animation; IsIceBox keeps it from replaying on
			// later taps.
			if(gesture.pickedObject.tag == "icebox" && Actions == Action.icebox)
			{
				Debug.Log ("sss");
				Debug.Log ("!IsIceBox");
				if(!IsIceBox)
				{
					IceBoxAnimator.Play("icedooropen");
					IsIceBox = true;
				}
			}
			else if(gesture.pickedObject.tag == "ice" && Actions == Action.icebox)
			{	Debug.Log ("sss");
				Debug.Log ("IsIceBox");
				if(IsIceBox)
				{
                    // Taps stay closed until the timer is shown (ShrinkThirdGlass).
                    ActiveTap = false;
                    glass[5].transform.DOLocalMoveY(1.596f, 1).OnComplete(ShrinkFirstGlass);
					
                    
                    glass[4].transform.DOLocalMoveY(1.587f, 1).OnComplete(ShrinkSecondGlass);
					
                    
                    glass[3].transform.DOLocalMoveY(1.569f, 1).OnComplete(ShrinkThirdGlass);

				}else
				{	Debug.Log ("sss");
					AudioController.ReleaseStreams();
					AudioController.PlaySound("hp-121");
				}
			}else if(Actions == Action.icebox)
			{
				Debug.Log ("sss");
				AudioController.ReleaseStreams();
				AudioController.PlaySound("hp-120");
			}
			
			
			// Minus works throughout the timers stage. Plus does nothing while hour is 2. Enter is
			// taken only at exactly 2:00.
			if(gesture.pickedObject == Minus && Actions == Action.timers)
			{	Debug.Log ("sss");
				AudioController.PlaySound("bip_02");
				Timers(-15);
			}
			if(gesture.pickedObject == Plus && Actions == Action.timers && hour != 2)
			{	Debug.Log ("sss");
				AudioController.PlaySound("bip_01");
				Timers (15);
			}
			// TimerEnd starts the countdown at once. TimerIce slides back, and ResetIceBoxAnimator
			// runs when its 2 s scale ends.
			if(gesture.pickedObject == Enter && Actions == Action.timers && hour == 2 && resultTime == 0)
			{	Debug.Log ("sss");
				AudioController.ReleaseStreams();
				AudioController.PlaySound("timer");
				AudioController.PlaySound("hp-49");
				// Taps stay closed while the timer counts down; TimerEnd opens them at 0:00.
				ActiveTap = false;
				TimerEnd();
				TimerIce.transform.DOLocalMove(new Vector3(0.01099968f,0.592f),2);
				TimerIce.transform.DOScale (new Vector3 (0.07959769f, 0.07478251f), 2).OnComplete(ResetIceBoxAnimator);
				
                // In glasses 5, 4 and 3, child sprites are hidden except those tagged stics or ice
                // and the one whose name is checked here.
                foreach (SpriteRenderer sprite in glass[5].GetComponentsInChildren<SpriteRenderer>())
                    if(sprite.tag != "stics" && sprite.tag != "ice" && sprite.name != "апап_0")
						sprite.enabled = false;


                foreach (SpriteRenderer sprite in glass[4].GetComponentsInChildren<SpriteRenderer>())
                    if (sprite.tag != "stics" && sprite.tag != "ice" && sprite.name != "апап_0")
                        sprite.enabled = false;

                foreach (SpriteRenderer sprite in glass[3].GetComponentsInChildren<SpriteRenderer>())
                    if (sprite.tag != "stics" && sprite.tag != "ice" && sprite.name != "апап_0")
                        sprite.enabled = false;
			}

            // After the countdown, an icebox tap opens the door for good (its collider goes off)
            // and shows the iceCream sprites.
            if (gesture.pickedObject.tag == "icebox" && Actions == Action.icecreambox)
            {	Debug.Log ("sss");
                IceBoxAnimator.Play("icedooropen");
                IceBoxAnimator.GetComponent<BoxCollider2D>().enabled = false;
                Actions = Action.icecream;
                foreach (GameObject ice in iceCream)
                    ice.GetComponent<SpriteRenderer>().enabled = true;
            }
            // Timeline: the glasses move and scale over 2 s, the lollies lift and turn at 2.5 s,
            // and the glasses start sliding to x = -20 at 4 s. The OnComplete belongs to the 4 s
            // delayed call, not to the slide, so LoadEatingScene runs as the slide begins.
            if (gesture.pickedObject.tag == "ice" && Actions == Action.icecream)
            {
				Debug.Log ("sss");
				// One lolly tap carries them all off; later taps are not taken.
				ActiveTap = false;
				EatingController.iceCream = true;
				// Keeps the object tagged DontDestroyFull alive when LoadEatingScene replaces the
				// scene in Single mode.
				DontDestroyOnLoad (GameObject.FindWithTag ("DontDestroyFull"));
                foreach (SpriteRenderer sprite in OpenBleneder.GetComponentsInChildren<SpriteRenderer>())
                    sprite.sortingLayerName = "Default";

                glass[5].transform.DOLocalMove(new Vector3(-0.82f, 1.846f), 2f);
                glass[5].transform.DOScale(new Vector3(1.057512f, 1.057512f), 2f);

                glass[4].transform.DOLocalMove(new Vector3(0.246f, 1.841f), 2f);
                glass[4].transform.DOScale(new Vector3(1.057512f, 1.057512f), 2f);

                glass[3].transform.DOLocalMove(new Vector3(1.255f, 1.843f), 2f);
                glass[3].transform.DOScale(new Vector3(1.057512f, 1.057512f), 2f);

                DOVirtual.DelayedCall(2.5f, delegate ()
                {
                    iceCream[0].transform.DOLocalMoveY(1, 1).OnComplete(TurnFirstIceCream);
                    iceCream[1].transform.DOLocalMoveY(1, 1).OnComplete(TurnSecondIceCream);
                    iceCream[2].transform.DOLocalMoveY(1, 1).OnComplete(TurnThirdIceCream);
                });

                DOVirtual.DelayedCall(4, delegate ()
                {
                    glass[5].transform.DOLocalMoveX(-20, 2);
                    glass[4].transform.DOLocalMoveX(-20, 2);
                    glass[3].transform.DOLocalMoveX(-20, 2);
                }).OnComplete(LoadEatingScene);
                    
            }	
		}
	}


	/// <summary>
	/// Adds min (±15 in the calls here) to resultTime, carries it into hour, writes the digits, and
	/// starts the Enter blink at 2:00. Example: 1:45 plus 15 gives 60, so hour becomes 2 and
	/// resultTime 0, the display shows 02 and 00, and TimerConfirm runs. Example: 0:00 minus 15
	/// gives -15 with hour 0, which wraps to 12:45.
	/// </summary>
	private void Timers(int min)
	{
		resultTime = resultTime + min;
		// Values with a case get fixed strings; 10 and 15 carry a leading space. Values with no
		// case, such as 30 and 45, show as plain digits.
		if(resultTime == 0)
			Secund.GetComponent<TextMesh>().text = "00".ToString();
		else if(resultTime == 5)
			Secund.GetComponent<TextMesh>().text = "05".ToString();
		else if(resultTime == 10)
			Secund.GetComponent<TextMesh>().text = " 10".ToString();
		else if(resultTime == 15)
			Secund.GetComponent<TextMesh>().text = " 15".ToString();
		else if(resultTime == 25)
			Secund.GetComponent<TextMesh>().text = "25".ToString();
		else if (resultTime == 60 && hour >= 12)
		{
			hour = 0;
			resultTime = 0;
			Secund.GetComponent<TextMesh>().text = "00".ToString();
		}else if (resultTime == 60)
		{
			hour ++;
			resultTime = 0;
			Secund.GetComponent<TextMesh>().text = "00".ToString();
		}else if (resultTime == -15 && hour <= 0)
		{
			hour = 12;
			resultTime = 45;
			Secund.GetComponent<TextMesh>().text = "45".ToString();
		}else if (resultTime == -15)
		{
			hour--;
			resultTime = 45;
			Secund.GetComponent<TextMesh>().text = "45".ToString();
		}else
			Secund.GetComponent<TextMesh>().text = resultTime.ToString();


		// Only reaching exactly 2:00 starts the confirm blink.
		if(resultTime == 0 && hour == 2)
			TimerConfirm();

		// For example, 2 shows as "02" and 12 as " 12".
		if(hour < 10)
			Minutes.text = "0" + hour.ToString();
		else
			Minutes.text = " " + hour.ToString();
			
	}


	/// <summary>
	/// At 2:00, the digits turn green and the method re-calls itself every 0.3 s, toggling Enter's
	/// sprite each time, so Enter blinks while the clock stays at 2:00. The first call after the
	/// time changes takes the else branch: the digits go red, Enter is hidden and the loop ends.
	/// </summary>
	void TimerConfirm()
	{
		if(resultTime == 0 && hour == 2)
		{
			Minutes.GetComponent<TextMesh>().color = new Color32(0, 255, 0, 255);
			Dot.GetComponent<TextMesh>().color = new Color32(0, 255, 0, 255);
			Secund.GetComponent<TextMesh>().color = new Color32(0, 255, 0, 255);

			DOVirtual.DelayedCall(0.3f, delegate() {
				if(Enter.GetComponent<SpriteRenderer>().enabled)
					Enter.GetComponent<SpriteRenderer>().enabled = false;
				else 
					Enter.GetComponent<SpriteRenderer>().enabled = true;
				TimerConfirm();
			});
		}else
		{
			Minutes.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
			Secund.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
			Dot.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
			Enter.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Counts down one 15 step every 0.5 s by re-calling itself; from 2:00 that is 8 steps, about 4
	/// s. The guard keeps Timers(-15) from running at 0:00, where it would wrap to 12:45. The call
	/// that arrives at 0:00 plays hp-123, moves to icecreambox and reopens taps. Biscuit.ActiveTap
	/// is set true on each step.
	/// </summary>
	void TimerEnd()
	{
		if(hour != 0 || resultTime != 0)
		DOVirtual.DelayedCall(0.5f, delegate()
		{
			Timers(-15);
			Biscuit.ActiveTap = true;
			TimerEnd();
		});
		

		if( resultTime == 0 && hour == 0)
		{
			AudioController.ReleaseStreams();
			AudioController.PlaySound("hp-123");
            Actions = Action.icecreambox;
            ActiveTap = true;
		}

	}

    /// <summary>
    /// Each MoveFirst/Second/ThirdDuctToGlass runs when that duct's first hop ends. It puts the
    /// duct on the Default layer at order 343, moves it onto its glass over 1 s, then parents it to
    /// glass 0, 1 or 2.
    /// </summary>
    private void MoveFirstDuctToGlass()
    {
        ducts[0].transform.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        ducts[0].transform.GetComponent<SpriteRenderer>().sortingOrder = 343;
        ducts[0].transform.DOLocalMove(new Vector3(1.931f, 1.963f), 1).OnComplete(AttachFirstDuct);
    }

    private void MoveSecondDuctToGlass()
    {
        ducts[1].transform.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        ducts[1].transform.GetComponent<SpriteRenderer>().sortingOrder = 343;
        ducts[1].transform.DOLocalMove(new Vector3(3.714f, 1.985f), 1).OnComplete(AttachSecondDuct);
    }

    private void MoveThirdDuctToGlass()
    {
        ducts[2].transform.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        ducts[2].transform.GetComponent<SpriteRenderer>().sortingOrder = 343;
        ducts[2].transform.DOLocalMove(new Vector3(5.455f, 2.02f), 1).OnComplete(AttachThirdDuct);
    }

    /// <summary>
    /// Sticks use order 500, above the ducts' 343, and end up parented under a named child of
    /// glasses 5, 4 and 3. Sticks 0 and 2 are also rotated back to zero; stick 1 is not rotated.
    /// </summary>
    private void MoveFirstStickToGlass()
    {
        stics[0].transform.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        stics[0].transform.GetComponent<SpriteRenderer>().sortingOrder = 500;
        stics[0].transform.DORotate(Vector3.zero, 1);
        stics[0].transform.DOLocalMove(new Vector3(1.965f, 1.309f), 1).OnComplete(AttachFirstStick);
    }

    private void MoveSecondStickToGlass()
    {
        stics[1].transform.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        stics[1].transform.GetComponent<SpriteRenderer>().sortingOrder = 500;
        stics[1].transform.DOLocalMove(new Vector3(3.901f, 1.283f), 1).OnComplete(AttachSecondStick);
    }

    private void MoveThirdStickToGlass()
    {
        stics[2].transform.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        stics[2].transform.GetComponent<SpriteRenderer>().sortingOrder = 500;
        stics[2].transform.DORotate(Vector3.zero, 1);
        stics[2].transform.DOLocalMove(new Vector3(5.74f, 1.25f), 1).OnComplete(AttachThirdStick);
    }

    /// <summary>
    /// The Shrink methods run after each glass rises, moving it into the box and scaling it to
    /// 0.346 over 1 s. Only ShrinkThirdGlass chains the next stage.
    /// </summary>
    private void ShrinkFirstGlass()
    {
        glass[5].transform.DOLocalMove(new Vector3(3.291f, 1.552f), 1);
        glass[5].transform.DOScale(new Vector3(0.3459778f, 0.3459778f), 1);
    }

    private void ShrinkSecondGlass()
    {
        glass[4].transform.DOLocalMove(new Vector3(3.556f, 1.543f), 1);
        glass[4].transform.DOScale(new Vector3(0.3459778f, 0.3459778f), 1);
    }

    /// <summary>
    /// Waits 1 s, re-applies CamSize's current position and size, and closes the door. After
    /// another 1 s it disables the animator, brings the timer into view, enters the timers stage
    /// and reopens taps. hp-122 plays in that second delay's OnComplete.
    /// </summary>
    private void ShrinkThirdGlass()
    {
        glass[3].transform.DOLocalMove(new Vector3(3.796f, 1.538f), 1);

        glass[3].transform.DOScale(new Vector3(0.3459778f, 0.3459778f), 1).OnComplete(delegate ()
        {
            DOVirtual.DelayedCall(1f, delegate ()
            {
                CamProperties.CamSize.CamProperties(CamProperties.CamSize.CamPosX, CamProperties.CamSize.CamPosY, CamProperties.CamSize.CamOrthoSize, 1f, false, 0.0f);
                IceBoxAnimator.Play("icedoorclose");
                DOVirtual.DelayedCall(1f, delegate ()
                {
                    IceBoxAnimator.enabled = false;
                    TimerIce.transform.DOLocalMove(new Vector3(-4.37f, 0.54f), 1);
                    TimerIce.transform.DOScale(new Vector3(0.7240174f, 0.6802189f), 1);
                    Actions = Action.timers;
                    ActiveTap = true;
                }).OnComplete(delegate ()
                {
                    AudioController.ReleaseStreams();
                    AudioController.PlaySound("hp-122");
                });
            });
        });
    }

    /// <summary>
    /// Runs once TimerIce has shrunk back after Enter. It re-enables the animator that
    /// ShrinkThirdGlass disabled, so the later icedooropen tap can animate.
    /// </summary>
    private void ResetIceBoxAnimator()
    {
        IceBoxAnimator.enabled = true;
        IceBoxAnimator.Play("idle");
    }

    /// <summary>
    /// Same three tweens as the 2.5 s delayed block in Tap.
    /// </summary>
    private void LiftIceCreams()
    {
        iceCream[0].transform.DOLocalMoveY(1, 1).OnComplete(TurnFirstIceCream);
        iceCream[1].transform.DOLocalMoveY(1, 1).OnComplete(TurnSecondIceCream);
        iceCream[2].transform.DOLocalMoveY(1, 1).OnComplete(TurnThirdIceCream);
    }

    /// <summary>
    /// Same slide as the 4 s delayed block in Tap.
    /// </summary>
    private void MoveGlassesAway()
    {
        glass[5].transform.DOLocalMoveX(-20, 2);
        glass[4].transform.DOLocalMoveX(-20, 2);
        glass[3].transform.DOLocalMoveX(-20, 2);
    }

    /// <summary>
    /// Single mode replaces the current scene, which is why Tap marks the DontDestroyFull object
    /// before this runs.
    /// </summary>
    private static void LoadEatingScene()
    {
        SceneLoader.SwitchToScene(Scenes.Eating, SceneLoader.TransitionMethod.Default, -1f, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    /// <summary>
    /// Setting transform.parent keeps the world position, so the duct stays where the tween left it
    /// and from then on follows glass 0.
    /// </summary>
    private void AttachFirstDuct()
    {
        ducts[0].transform.parent = glass[0].transform;
    }

    private void AttachSecondDuct()
    {
        ducts[1].transform.parent = glass[1].transform;
    }

    private void AttachThirdDuct()
    {
        ducts[2].transform.parent = glass[2].transform;

        ActiveTap = true;
    }

    /// <summary>
    /// FindChild searches only direct children of glass[5]; if the named child is absent it returns
    /// null, and the .transform access throws.
    /// </summary>
    private void AttachFirstStick()
    {
        stics[0].transform.parent = glass[5].transform.FindChild("лолл_6").transform;
    }

    private void AttachSecondStick()
    {
        stics[1].transform.parent = glass[4].transform.FindChild("лолл_6").transform;
    }

    /// <summary>
    /// The last stick reopens taps. Reparenting through transform.parent keeps world scale by
    /// changing localScale, so every stick is then reset to local scale 1 to take on its new
    /// parent's scale.
    /// </summary>
    private void AttachThirdStick()
    {
        stics[2].transform.parent = glass[3].transform.FindChild("лолл_6").transform;
        ActiveTap = true;
        Debug.Log("!sss");
        foreach (GameObject stic in stics)
            stic.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Waits 1 s, then runs CloseIceBox.
    /// </summary>
    private void CloseIceBoxDelayed()
    {
        DOVirtual.DelayedCall(1f, CloseIceBox);
    }

    /// <summary>
    /// Reparents the lolly under the object named IceCream, which is looked up by name on each
    /// call, and turns it 180 degrees on z over 1 s.
    /// </summary>
    private void TurnFirstIceCream()
    {
        iceCream[0].transform.SetParent(GameObject.Find("IceCream").transform);
        iceCream[0].transform.DORotate(new Vector3(0, 0, 180), 1);
    }

    private void TurnSecondIceCream()
    {
        iceCream[1].transform.SetParent(GameObject.Find("IceCream").transform);
        iceCream[1].transform.DORotate(new Vector3(0, 0, 180), 1);
    }

    private void TurnThirdIceCream()
    {
        iceCream[2].transform.SetParent(GameObject.Find("IceCream").transform);
        iceCream[2].transform.DORotate(new Vector3(0, 0, 180), 1);
    }

    /// <summary>
    /// Same close sequence as in ShrinkThirdGlass, but it goes through ShowTimer, which leaves
    /// ActiveTap unchanged.
    /// </summary>
    private void CloseIceBox()
    {
        CamProperties.CamSize.CamProperties(CamProperties.CamSize.CamPosX, CamProperties.CamSize.CamPosY, CamProperties.CamSize.CamOrthoSize, 1f, false, 0f);
        IceBoxAnimator.Play("icedoorclose");
				
        // ShowTimer runs after 1 s, and PlayTimerHint runs straight after it in the delayed call's
        // OnComplete.
        DOVirtual.DelayedCall(1f, ShowTimer).OnComplete(PlayTimerHint);
    }

    private void ShowTimer()
    {
        IceBoxAnimator.enabled = false;
        TimerIce.transform.DOLocalMove(new Vector3(-4.37f, 0.54f), 1);
        TimerIce.transform.DOScale(new Vector3(0.7240174f, 0.6802189f), 1);
        Actions = Action.timers;
    }

    private static void PlayTimerHint()
    {
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-122");
    }
}
