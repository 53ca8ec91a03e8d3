/*
 * Moves this object back and forth along its local forward axis forever: a coroutine waits 3 s,
 * translates for 0.6 s at 20 units per second (about 12 units per leg), then flips direction and
 * starts itself again.
 */
using UnityEngine;
using System.Collections;


public class MoveTargetDemo : MonoBehaviour
{
    private Transform xform;
    private bool moveForward = true;
    private float speed = 20.0f;
    private float duration = 0.6f;
    private float delay = 3.0f;

    void Start()
    {
        xform = transform;
        StartCoroutine(MoveTarget());
    }

    IEnumerator MoveTarget()
    {
        yield return new WaitForSeconds(delay);
        float savedTime = Time.time;
        while (Time.time - savedTime < duration)
        {
            if (moveForward)
            {
                xform.Translate(Vector3.forward * (Time.deltaTime * speed));
            }
            else
            {
                xform.Translate(Vector3.back * (Time.deltaTime * speed));
            }
            yield return null;
        }
        moveForward = moveForward ? false : true;
        StartCoroutine(MoveTarget());
    }
}
