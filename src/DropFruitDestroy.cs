using UnityEngine;
using DG.Tweening;
using OBTAVEL;

public class DropFruitDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

     /// <summary>
     /// Anything that collides with this object is destroyed, whatever its tag.
     /// </summary>
     void OnCollisionEnter2D (Collision2D coll){
          Destroy(coll.gameObject);
     }
}
