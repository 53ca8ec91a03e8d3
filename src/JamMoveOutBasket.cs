/*
 * Added to every spawned item. Start flies it to PointList[1] with physics off, then turns physics
 * on and scatters it near PointList[2]. Tapping a fruit sends it into Bank, adds to allfruit and
 * swaps this component for JamStoveCollision. Tapping any other item only plays a sound.
 */
using DG.Tweening;
using UnityEngine;

public class JamMoveOutBasket : MonoBehaviour
{
	private void Start()
	{
		// Kept kinematic during the first tween so gravity does not pull it off its path.
		gameObject.AddComponent<Rigidbody2D>();
		GetComponent<Rigidbody2D>().isKinematic = true;
		transform.DOMove(Jam.Instance.PointList[1].transform.position, 0.1f).OnComplete(delegate
		{
			gameObject.GetComponent<SpriteRenderer>().sortingOrder = 12;
			GetComponent<Rigidbody2D>().isKinematic = false;
			// Offsets run from -1.5 to 1.5 in x and from -0.8 to 1 in y; with point 2 at (0, 0),
			// the item lands inside (-1.5, -0.8) to (1.5, 1).
			transform.DOLocalMove(new Vector3(Jam.Instance.PointList[2].transform.localPosition.x + Random.Range(-1.5f, 1.5f), Jam.Instance.PointList[2].transform.localPosition.y + Random.Range(-0.8f, 1f)), 0.3f).SetEase(Ease.InSine);
		}).SetEase(Ease.InSine);
	}

	private void OnMouseDown()
	{
		if (tag == "fruit")
		{
			AudioController.ReleaseStreams();
			// The integer Random.Range excludes its upper bound, so this picks hp-130 to hp-132.
			AudioController.PlaySound("hp-" + Random.Range(130, 133));
			int chance = Random.Range(0, 100);
			GetComponent<Rigidbody2D>().isKinematic = true;
			// A roll of 90 to 99 is a 10 percent chance, and IsTarakanKill limits the Tarakan to
			// appearing once per scene.
			if (chance >= 90 && !Jam.Instance.IsTarakanKill)
			{
				TarakanObj.TarakanMove();
				Jam.Instance.Tarakan.SetActive(true);
				Jam.Instance.IsTarakanKill = true;
			}
			DOVirtual.DelayedCall(0.4f, delegate
			{
				// Delayed past the 0.3 s flight so the fruit has left the dish before the check runs.
				if (!Jam.Instance.DishFruit() && Jam.Instance.DishOver())
				{
					AudioController.ReleaseStreams();
					AudioController.PlaySound("hp-139");
				}
			});
			Fruit();
		}
		else if (tag == "other")
		{
			Other();
		}
	}

	private void Fruit()
	{
		transform.DOMoveX(Jam.Instance.PointToBank[2].transform.position.x, 0.3f).SetEase(Ease.OutCubic);
		// The X and Y tweens share the 0.3 s duration but use different eases; the Y tween's
		// completion finishes the move.
		transform.DOMoveY(Jam.Instance.PointToBank[2].transform.position.y, 0.3f).OnComplete(delegate
		{
			transform.SetParent(Jam.Instance.Bank.transform);
			GetComponent<Rigidbody2D>().isKinematic = false;
			GetComponent<AudioSource>().enabled = true;
			// Once the dish holds no more fruit, countObj goes back to 0 so the next round can
			// spawn, and the camera is restored.
			if (!Jam.Instance.DishFruit())
			{
				Jam.Instance.countObj = 0;
				// Jam brings the dish back once no junk is left on it.
				Jam.Instance.IsOther = false;
				CamProperties.CamSize.CamProperties(CamProperties.CamSize.CamPosX, CamProperties.CamSize.CamPosY, CamProperties.CamSize.CamOrthoSize, 1f, false);
			}
			Jam.Instance.allfruit++;
			gameObject.AddComponent<JamStoveCollision>();
			// Removes only this component, so the fruit stops responding to taps while
			// JamStoveCollision takes over.
			Object.Destroy(this);
		}).SetEase(Ease.OutBack, 5f);
	}

	private void Other()
	{
		AudioController.ReleaseStreams();
		// Picks hp-133 to hp-136, since the upper bound is excluded.
		AudioController.PlaySound("hp-" + Random.Range(133, 137));
	}
}
