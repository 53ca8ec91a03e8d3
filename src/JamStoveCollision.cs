/*
 * Attaches a fruit to a container on collision while the JamStove scene is loaded: "дуршлаг1"
 * until fruitColander is set, "bowl" after, retagging the fruit so later fruit landing on it
 * attach too.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class JamStoveCollision : MonoBehaviour {

	void Start(){
		DOVirtual.DelayedCall (2f,() => {
			JamStove.FruitList.Add(this.gameObject);
		});
	}

	void OnCollisionEnter2D(Collision2D coll){
		if(SceneManager.GetSceneByName ("JamStove").isLoaded){
			if(JamStove.Instance.fruitColander == false){

				// Touching an already retagged fruit counts as touching the colander itself.
				if(coll.gameObject.name == "дуршлаг1" || coll.gameObject.tag == "fruitDurshlag"){
					this.tag = "fruitDurshlag";

					this.transform.SetParent (GameObject.Find ("дуршлаг1").transform);
					JamStove.Instance.FruitBank ();
				}
			}
			else if(JamStove.Instance.fruitColander == true) {
				if(coll.gameObject.tag == "fruitBowl" || coll.gameObject.name == "bowl"){
					this.tag = "fruitBowl";
					this.transform.SetParent (GameObject.Find ("bowl").transform);
					JamStove.Instance.FruitBowl ();
				}			
			}
		}

	}
}
