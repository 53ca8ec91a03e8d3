/*
 * On a 2D collision, an object tagged "pan" counts toward Ekler.EnterCollider and one tagged
 * "miska" counts toward Biscuit.EnterCollider, and this object then destroys itself. Other tags
 * are ignored.
 */
using UnityEngine;

public class ColliderEnterPan : MonoBehaviour {




    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    void OnCollisionEnter2D (Collision2D coll){
        if (coll.gameObject.tag == "pan"){
            Ekler.EnterCollider++;
            Destroy(gameObject);
            print(Ekler.EnterCollider);
        }
        else if (coll.gameObject.tag == "miska"){
            Biscuit.EnterCollider++;
            Destroy(gameObject);
            print(Biscuit.EnterCollider);
        }
    }
    
   
}
