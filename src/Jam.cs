/*
 * Runs a fruit-sorting round. Tapping the basket tips it and starts a chain that drops random
 * items onto the dish, about seven in ten of them fruit. The player moves fruit into the bank
 * through JamMoveOutBasket, which raises allfruit and, once the dish holds no fruit, resets
 * countObj and clears IsOther. Update polls these shared counters every frame to refill the dish,
 * play prompts or, once 25 fruits are banked, load the JamStove scene. DishFruit and DishOver scan
 * the dish's children by tag, and DishOver also brings the dish back when its leftover items are
 * gone.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Jam : MonoBehaviour {

	/// <summary>
	/// Assigned in Start; JamMoveOutBasket and TarakanObj reach this scene's state only through it,
	/// so they depend on Start having run.
	/// </summary>
	public static Jam Instance;

	public List<GameObject> FruitList;

	public List<GameObject> OtherList;

	/// <summary>
	/// Index 0 is where items spawn, 1 is the point they fly to first, and 2 is the centre they
	/// scatter around on the dish.
	/// </summary>
	public List<GameObject> PointList;

	/// <summary>
	/// Only element 2 is read: it is where a tapped fruit flies before joining Bank.
	/// </summary>
	public List<GameObject> PointToBank;

	public GameObject basket;

	public GameObject Fruit;

	public GameObject Other;

	public GameObject Dish;

	public GameObject Bank;

	public GameObject Tarakan;

	public GameObject Bin;

	public Image cc;

	/// <summary>
	/// Gates DropFruit; it is set true only once a basket tween has finished.
	/// </summary>
	public bool ActiveDrop;

	public bool IsTarakanKill;

	/// <summary>
	/// While false, Update calls DishOver every frame; DishOver sets it true again when it starts
	/// returning the dish, so the return runs once.
	/// </summary>
	public bool IsOther;

	public bool IsEarly = false;

	public bool IsGood = false;

	public bool IsStartSound = false;

	public bool IsEnd = false;

	/// <summary>
	/// Items spawned this round; DropFruit schedules another only while it is at most 10, and
	/// JamMoveOutBasket resets it to 0 when the dish runs out of fruit.
	/// </summary>
	public int countObj;

	/// <summary>
	/// Fruits spawned in the scene; 25 is the cap checked by Tap, DropFruit and Update.
	/// </summary>
	public int countFruit;

	/// <summary>
	/// Fruits that have reached Bank, raised by JamMoveOutBasket.
	/// </summary>
	public int allfruit;

	public enum Actions
	{
		Basket,
		DropFruit
	}

	public static Actions Action;

	private void Start()
	{
		CamProperties.CamSize.CamStartProperties(Camera.main);

		Instance = this;
		Action = Actions.Basket;
		IsOther = true;
		AudioController.PlaySound("hp-125");
		// Each intro clip waits for the previous one to finish and plays only while IsStartSound
		// is false, which Update sets when the first round fills, so the later clips are skipped
		// once play has moved on.
		DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-125").length, delegate
		{
			if (!IsStartSound)
			{
				AudioController.PlaySound("hp-126");
				DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-126").length, delegate
				{
					if (!IsStartSound)
					{
						AudioController.PlaySound("hp-127");
					}
				});
			}
		});
	}

	private void Update()
	{
		// Only one of these branches runs per frame, taken in this order; the DishOver poll below
		// runs on its own.
		if (allfruit >= 25 && IsGood)
		{
			// Clearing IsGood first keeps this branch from firing again on later frames while the
			// closing clip plays.
			IsGood = false;
			IsEnd = true;
			AudioController.PlaySound("hp-141");
			DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-141").length, delegate
			{
				OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.JamStove);
				Object.DontDestroyOnLoad(Bank);
			});
		}
		else if (allfruit < 25 && IsEarly && !IsEnd)
		{
			// IsEarly is raised by DishOver each time the dish comes back, so this prompt plays
			// once per return while fewer than 25 fruits are banked.
			AudioController.PlaySound("hp-140");
			IsEarly = false;
		}
		else if (countObj == 10 && allfruit < 24 && !IsEnd)
		{
			IsStartSound = true;
			basket.transform.DOLocalMove(new Vector3(1.986f, 0.985f), 0.5f).SetEase(Ease.InSine);
			basket.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f).OnComplete(delegate
			{
				ActiveDrop = true;
				DropFruit();
			});
			// Moving past 10 makes this branch run once per round and stops DropFruit from
			// scheduling more items.
			countObj = 11;
			AudioController.ReleaseStreams();
			AudioController.PlaySound("hp-128");
			CamProperties.CamSize.CamProperties(-0.778f, -1.693f, 1.45f, 1f, false);
			DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-128").length, delegate
			{
				AudioController.PlaySound("hp-129");
			});
		}
		else if (countFruit == 25)
		{
			// Reached once after the 25th fruit spawns; setting countFruit to 26 keeps it from
			// repeating.
			basket.transform.DOLocalMove(new Vector3(1.986f, 0.985f), 0.5f).SetEase(Ease.InSine);
			basket.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f).OnComplete(delegate
			{
				ActiveDrop = true;
				DropFruit();
			});
			countFruit = 26;
		}
		if (!IsOther && !IsEnd)
		{
			DishOver();
		}
	}

	private void OnEnable()
	{
		EasyTouch.On_TouchStart += Tap;
	}

	private void OnDisable()
	{
		EasyTouch.On_TouchStart -= Tap;
	}

	private void Tap(Gesture gesture)
	{
		// The basket responds only in the Basket state, with an empty dish and fewer than 25
		// fruits spawned; DishFruit also toggles the dish's collider as a side effect.
		if (gesture.pickedObject == basket && Action == Actions.Basket && !DishFruit() && !DishOver() && countFruit < 25)
		{
			Action = Actions.DropFruit;
			basket.transform.DOLocalMove(new Vector3(1.368f, 1.581f), 0.5f).OnComplete(delegate
			{
				basket.transform.DOLocalRotate(new Vector3(0f, 0f, 30f), 0.5f).OnComplete(delegate
				{
					ActiveDrop = true;
					DropFruit();
					AudioController.PlaySound("Fruit_fall");
				});
			})
				.SetEase(Ease.Linear);
		}
	}

	private void DropFruit()
	{
		// Self-repeating chain: each delayed call spawns one item after 0.1 s, and its OnComplete
		// calls DropFruit again until the guard fails.
		if (ActiveDrop && countFruit < 25 && countObj <= 10)
		{
			DOVirtual.DelayedCall(0.1f, delegate
			{
				countObj++;
				// Random.Range(0, 10) returns 0 to 9, so 0 to 6 gives fruit, a 7 in 10 chance.
				if (Random.Range(0, 10) <= 6)
				{
					countFruit++;
					Fruit = Object.Instantiate(FruitList[Random.Range(0, FruitList.Count)], PointList[0].transform.position, new Quaternion(0f, 0f, 0f, 0f));
					Fruit.AddComponent<JamMoveOutBasket>();
					Fruit.transform.SetParent(Dish.transform);
					Fruit.tag = "fruit";
					Fruit.AddComponent<CircleCollider2D>();
					// Fruit end up with half the collider's starting radius; other items keep the
					// full radius.
					Fruit.GetComponent<CircleCollider2D>().radius /= 2f;
				}
				else
				{
					Other = Object.Instantiate(OtherList[Random.Range(0, OtherList.Count)], PointList[0].transform.position, new Quaternion(0f, 0f, 0f, 0f));
					Other.AddComponent<JamMoveOutBasket>();
					Other.transform.SetParent(Dish.transform);
					Other.tag = "other";
					Other.AddComponent<CircleCollider2D>();
				}
			}).OnComplete(delegate
			{
				DropFruit();
			});
		}
	}

	/// <summary>
	/// Returns true if any child of the dish is tagged fruit. While fruit remain it disables the
	/// dish's BoxCollider2D, and otherwise it enables it again.
	/// </summary>
	public bool DishFruit()
	{
		foreach (Transform child in Dish.GetComponentsInChildren<Transform>())
		{
			if (child.tag == "fruit")
			{
				Dish.GetComponent<BoxCollider2D>().enabled = false;
				return true;
			}
		}
		Dish.GetComponent<BoxCollider2D>().enabled = true;
		return false;
	}

	/// <summary>
	/// Returns true while any child of the dish is tagged other. When none are left and IsOther is
	/// false, it levels the dish and moves it back, then enables the bin, raises IsEarly and
	/// IsGood, and reopens the basket for a new tap.
	/// </summary>
	public bool DishOver()
	{
		foreach (Transform child in Dish.GetComponentsInChildren<Transform>())
		{
			if (child.tag == "other")
			{
				return true;
			}
		}
		if (!IsOther)
		{
			IsOther = true;
			Dish.transform.DORotate(new Vector3(0f, 0f, 0f), 1f).OnComplete(delegate
			{
				Dish.transform.DOLocalMove(new Vector3(-0.1430001f, 0.9499999f), 1f).OnComplete(delegate
				{
					Bin.transform.parent.GetComponent<ButtonBin>().IsActive = true;
					IsEarly = true;
					IsGood = true;
					Action = Actions.Basket;
				});
			}).SetEase(Ease.Linear);
		}
		return false;
	}
}
