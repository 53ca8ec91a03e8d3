/*
 * Update calls AnimatorPeppa each frame; its timer plays "idle" plus a random nmanim trigger
 * whenever timetalk seconds pass.
 */
using UnityEngine;
using DG.Tweening;

public class PepaAnimatorController : MonoBehaviour {

	Sequence mySequence = DOTween.Sequence();

	public static PepaAnimatorController Instance;

	public Animator pepaAnim;

	private string[] nmanim;
	bool activrandomanimate,timeact = false;
	float timeranimation,tm,timetalk = 0;
	// Use this for initialization
	void Awake(){
		Instance = this;
	}
	void Start () {
		nmanim = new string[]{"peppa_interested","peppa_interested_kake","peppa_help_pankake","joy_peppa_spoon"};
	}
	
	// Update is called once per frame
	void Update () {
		AnimatorPeppa (7,false);
	
	}
	public void AnimatorPeppa(float time = 7, bool talk = true){
		timeranimation +=Time.deltaTime;
		// With sounds on, a talk call plays "idle_talk" and resets the timer, pushing the next
		// random idle time seconds away.
		if( talk && GameSettings.IsSoundsEnabled()){
			timetalk = time;
			timeranimation = 0;
			pepaAnim.Play ("idle_talk");
			Debug.Log ("talk");
		}
		else if(timeranimation >=timetalk){
			timetalk = time;
			timeranimation = 0;
			pepaAnim.Play ("idle");
			// Range's upper bound is exclusive, so indices 0 to 3 cover all four trigger names.
			pepaAnim.SetTrigger (nmanim[UnityEngine.Random.Range(0,4)]);
			AnimatorPeppa (7,false);
		}
	}
}
