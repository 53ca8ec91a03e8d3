/*
 * On click, if Jam.Instance.DishOver() is true and DishFruit() is false, Jam.Instance.Dish slides
 * to a fixed local spot, then rotates to 314 degrees and plays this object's AudioSource;
 * otherwise clip "hp-138" plays.
 */
using OBTAVEL;
using UnityEngine;
using DG.Tweening;

public class ButtonBin : MonoBehaviour
{
    public bool IsActive = true;

    public void OnMouseDown()
    {
        if (Jam.Instance.DishFruit() == false && Jam.Instance.DishOver() == true)
        {
            if (IsActive == false)
            {
                return;
            }
            Jam.Instance.Dish.transform.DOLocalMove(new Vector3(0.9f, 0.38f), 1f).OnComplete(() =>
            {
                Jam.Instance.Dish.transform.DORotate(new Vector3(0, 0, 314), 1f);
                AudioSource source = GetComponent<AudioSource>();
                if (source != null) { source.Play(); }
            });
            // Cleared after the first valid click, so the move runs only once.
            IsActive = false;
        }
        else
        {
            AudioController.ReleaseStreams();
            AudioController.PlaySound("hp-138");
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        Destroy(coll.gameObject);
    }
}
