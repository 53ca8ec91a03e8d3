/*
 * Moves Jam.Instance.Tarakan without end between random points in a fixed rectangle at a steady
 * speed, turning it toward each new target; each tween's completion picks the next point.
 */
using DG.Tweening;
using UnityEngine;

public class TarakanObj
{
	public static Vector3 pos;

	public static void TarakanMove()
	{
		pos = new Vector3(Random.Range(-3.01f, 2.01f), Random.Range(-2.755f, -1.476f));
		// pos is set before SpeedTarakan and LookAtTarakan are called, so both use the new target.
		Jam.Instance.Tarakan.transform.DOMove(pos, SpeedTarakan()).OnComplete(TarakanMove).SetEase(Ease.Linear);
		Jam.Instance.Tarakan.transform.rotation = LookAtTarakan();
	}

	public static float SpeedTarakan()
	{
		float magnitude = (Jam.Instance.Tarakan.transform.position - pos).magnitude;
		// A duration of distance divided by 2 gives 2 units per second: a 4-unit leg takes 2 s.
		return magnitude / 2f;
	}

	public static Quaternion LookAtTarakan()
	{
		float angle = Mathf.Atan2(pos.y - Jam.Instance.Tarakan.transform.position.y, pos.x - Jam.Instance.Tarakan.transform.position.x);
		// Subtracting 90 turns the sprite's up axis toward the target.
		float z = Mathf.Rad2Deg * angle - 90f;
		return Quaternion.Euler(0f, 0f, z);
	}
}
