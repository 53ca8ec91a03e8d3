using UnityEngine;
using DG.Tweening;

public class KillTarakan : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Streams are released before this bug's own sound plays.
		AudioController.ReleaseStreams ();
        AudioController.PlaySound("hp-137");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown(){
		// The bug is only deactivated, not destroyed.
		this.gameObject.SetActive (false);
	}
}
