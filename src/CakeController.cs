/*
 * Public hooks that forward to EatingController.Instance to remove the plated dessert or finish
 * eating, and play eating sounds; EatSound plays "eat_01" or "eat_02", since Random.Range(1, 3)
 * excludes 3.
 */
using UnityEngine;

public class CakeController : MonoBehaviour {
    
    public CakeController () { }

    void Start () { }

    void Update () { }

    public void CakeEat () {

                EatingController.Instance.DestroyCake ();
    }

    public void EndEat ()
        {
            StartCoroutine (EatingController.Instance.wait ());
        }

    public void EatSound ()
        {
            AudioController.PlaySound ("eat_0" + Random.Range (1, 3));
        }

    public void EatJam ()
        {
            AudioController.PlaySound ("eat_03");
        }
}
