/*
 * Runs the jar-filling step. Each of four named jars can be tapped once to play its own spoon
 * animation, and each tap clears ActiveTap, blocking further jar taps until the flag is set true
 * again. Once all four are filled, tapping a lid plays its animation and disables its collider.
 * The fourth lid starts a chain of three clips that ends by loading the Eating scene.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;

public class JamInBank : MonoBehaviour
{
	public static JamInBank Instance;

	public Animator spoonAnimator;

	/// <summary>
	/// Index of the jar tapped last, from 0 to 3.
	/// </summary>
	public int CountBank;

	public int countUpBank;

	/// <summary>
	/// Counts jar taps; nothing in this class reads it.
	/// </summary>
	public int countClosedBank;

	public List<GameObject> Bank;

	/// <summary>
	/// Cleared by every jar tap; this class sets it true only in Start.
	/// </summary>
	public bool ActiveTap;

	/// <summary>
	/// The four bank flags mark filled jars; lids accept taps only when all four are set.
	/// </summary>
	private bool bank1;

	private bool bank2;

	private bool bank3;

	private bool bank4;

	public GameObject upBank;

	private void Start()
	{
		Instance = this;
		ActiveTap = true;
		Object.Destroy(GameObject.FindWithTag("bank"));
		AudioController.PlaySound("hp-156");
	}

	private void Update()
	{
		// Resetting to 0 first keeps the clip chain from starting again on later frames.
		if (countUpBank >= 4)
		{
			countUpBank = 0;
			EatingController.jam = true;
			AudioController.ReleaseStreams();
			AudioController.PlaySound("hp-160");
			DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-160").length, delegate
			{
				AudioController.PlaySound("hp-161");
				DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-161").length, delegate
				{
					AudioController.PlaySound("hp-162");
					DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-162").length, delegate
					{
						SceneLoader.SwitchToScene(Scenes.Eating);
					});
				});
			});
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
		// Taps that hit no object are ignored.
		if (gesture.pickedObject == null)
		{
			return;
		}
		if (ActiveTap)
		{
			if (gesture.pickedObject.name == "банка" && !bank1)
			{
				countClosedBank++;
				bank1 = true;
				ActiveTap = false;
				spoonAnimator.Play("spoonJam");
				CountBank = 0;
			}
			if (gesture.pickedObject.name == "банка (1)" && !bank2)
			{
				countClosedBank++;
				bank2 = true;
				spoonAnimator.Play("spoonJam1");
				// The offsets add up across taps: after the jars for spoonJam1 and spoonJam2,
				// sprites other than the one named water (2) sit 11 + 9 = 20 higher than at the
				// start.
				foreach (SpriteRenderer spriteRenderer in spoonAnimator.gameObject.GetComponentsInChildren<SpriteRenderer>())
				{
					if (spriteRenderer.name == "water (2)")
					{
						spriteRenderer.sortingOrder += 4;
					}
					else
					{
						spriteRenderer.sortingOrder += 11;
					}
				}
				CountBank = 1;
				ActiveTap = false;
			}
			if (gesture.pickedObject.name == "банка (2)" && !bank3)
			{
				countClosedBank++;
				bank3 = true;
				spoonAnimator.Play("spoonJam2");
				foreach (SpriteRenderer spriteRenderer in spoonAnimator.gameObject.GetComponentsInChildren<SpriteRenderer>())
				{
					if (spriteRenderer.name == "water (2)")
					{
						spriteRenderer.sortingOrder += 2;
					}
					else
					{
						spriteRenderer.sortingOrder += 9;
					}
				}
				CountBank = 2;
				ActiveTap = false;
			}
			if (gesture.pickedObject.name == "банка (3)" && !bank4)
			{
				countClosedBank++;
				bank4 = true;
				spoonAnimator.Play("spoonJam3");
				foreach (SpriteRenderer spriteRenderer in spoonAnimator.gameObject.GetComponentsInChildren<SpriteRenderer>())
				{
					if (spriteRenderer.name == "water (2)")
					{
						spriteRenderer.sortingOrder += 6;
					}
					else
					{
						spriteRenderer.sortingOrder += 13;
					}
				}
				CountBank = 3;
				ActiveTap = false;
			}
		}
		// Lies outside the ActiveTap check, so lids still respond after jar taps have been
		// blocked.
		if (gesture.pickedObject.name == "крышка" && bank1 && bank2 && bank3 && bank4)
		{
			upBank = gesture.pickedObject;
			upBank.GetComponent<Animator>().Play("upBank");
			AudioController.ReleaseStreams();
			AudioController.PlaySound("hp-149");
			// Turning off the lid's collider stops the same lid from counting twice, so four
			// different lids are needed to reach 4.
			upBank.GetComponent<BoxCollider2D>().enabled = false;
			countUpBank++;
		}
	}
}
