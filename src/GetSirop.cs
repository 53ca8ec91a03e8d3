/*
 * Lets the player pick a topping by clicking one of six named scene objects, then paint it as a
 * colored line over the object named "блин2". A click raycast sets the shared sirop key and
 * siropColor, plays the "topping" sound and starts WaitSound. WaitSound turns on isActivsSirop
 * and, if sounds are enabled, plays one voice clip and then a second clip chosen by the key,
 * before clearing stopsound. Each frame that stolblin.activesirop and isActivsSirop are both true,
 * addsirop extends the current LineParticle stroke while the button is held. Releasing the button
 * makes the next press start a new stroke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GetSirop : MonoBehaviour {
	public Ray ray;                //точка луча из mouse position
	public RaycastHit hit;        //точка пересечения луча
	private bool sh;
	/// <summary>
	/// Set by a topping click and cleared at the end of WaitSound; while it is set, new clicks are
	/// ignored, so a second pick cannot overlap the voice clips.
	/// </summary>
	private bool stopsound;
	/// <summary>
	/// True while a stroke is being extended; false means the next hit on "блин2" instantiates a
	/// new InstGameObject as a fresh stroke.
	/// </summary>
	private bool IsSirop = true;
	/// <summary>
	/// Set once a topping is picked; together with stolblin.activesirop it decides whether Update
	/// calls addsirop.
	/// </summary>
	private bool isActivsSirop;
	private string sirop;
	public Vector3 mouspositin;
	public GameObject ShocoSirop ;
	public GameObject SgMilk; // - сгущеное молоко (якобы сироп но ример чтобы добавлять сиропы довольно легко)
	public GameObject KlenSirop;
	public GameObject MedSirop;
	public GameObject VanilSirop;
	public GameObject MalinaSirop;
	public GameObject blin;
	public GameObject gmsir;
	public GameObject ngm;
	public GameObject InstGameObject;

	public float distance; //расстоние между поинтом мыши (то есть координаты пересечения) и поинтом на объекте (точка до куда измеряем расстояние) 
	
	private Bounds bounds1;
	private Bounds bounds2;
	private Bounds bounds3;
	private Bounds bounds4;
	public AudioSource AudioLangSource;
	private List <GameObject> SiropList;
	private  Color32 siropColor;
	/// <summary>
	/// The stroke that addsirop currently appends points to and recolors.
	/// </summary>
	private  GameObject newListParticle;

	void Start () {
		SiropList = new List<GameObject> ();
		stopsound = false;
		isActivsSirop=false;
	}

	void Update(){   
		if (Input.GetMouseButtonDown(0) && stopsound==false) {
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);//определяем луч из маус позитион
			if (Physics.Raycast(ray, out hit)) { //определяем нажатие маус позитион на объект сцены и сравниваем имя объекта
				// The object names are all different, so at most one of these blocks runs for a
				// given click.
				if(hit.collider.gameObject.name == "сгущеное молоко")//сгущенка
				{
					stopsound = true;
					sirop = "smoloko";
					AudioController.PlaySound("topping");
					siropColor = new Color32 (255, 239, 213, 255);
					StartCoroutine (WaitSound ());
				}

				if (hit.collider.gameObject.name == "кленовый сироп")//кленовый сироп
				{
					stopsound = true;
					sirop = "klen";
					AudioController.PlaySound("topping");
					siropColor = new Color32 (255, 140, 0, 255);
					StartCoroutine (WaitSound ());
				}
				if (hit.collider.gameObject.name == "мед")//мед
				{
					stopsound = true;
					// WaitSound reads sirop only after its first wait, so assigning sirop after
					// StartCoroutine here still selects the right clip.
					StartCoroutine (WaitSound ());
					AudioController.PlaySound("topping");
					siropColor = new Color32 (255, 215, 0, 255);
					sirop = "med";
				}
				if (hit.collider.gameObject.name == "ваниль")//ваниль
				{
					stopsound = true;
					AudioLangSource.Stop ();
					StartCoroutine (WaitSound ());
					siropColor = new Color32 (255, 248, 220, 255);
					sirop = "vanil";
					AudioController.PlaySound("topping");
					isActivsSirop = true;
				}
				if (hit.collider.gameObject.name == "ягодный сироп")//ягодный сироп
				{
					stopsound = true;
					siropColor = new Color32 (255, 0, 255, 255);
					sirop = "malina";
					AudioController.PlaySound ("topping");
					StartCoroutine (WaitSound ());
				}
				if (hit.collider.gameObject.name == "шоколадный сироп")//шоколадный 
				{
					stopsound = true;
					siropColor = new Color32 (210, 105, 30, 255);
					AudioController.PlaySound("topping");
					sirop = "shoco";
					StartCoroutine (WaitSound ());
				}
			}
		}


		// Recomputed every frame, whatever the mouse input.
		distance = Vector3.Distance (Camera.main.ScreenToWorldPoint (Input.mousePosition), blin.transform.position); //дистанция между маус позитион на краю и скрипт на блин 2 
		if (stolblin.activesirop == true && isActivsSirop==true) { //добавление сиропа
			addsirop ();
		}

		ray = Camera.main.ScreenPointToRay (Input.mousePosition);//определяем луч из маус позитион
	}

	/// <summary>
	/// With sounds disabled no yield is reached, so the coroutine runs to its end inside
	/// StartCoroutine and stopsound is cleared in the same frame as the click.
	/// </summary>
	IEnumerator WaitSound(){
		isActivsSirop = true;
		if (GameSettings.IsSoundsEnabled ()) {
			AudioLangSource.Stop ();
			AudioLangSource.PlayOneShot (LanguageAudio.GetSoundByName ("hp-26", true));
			// Waits for the length of the first clip, so the topping-specific clip starts only
			// after it ends.
			yield return new WaitForSeconds (LanguageAudio.GetSoundByName ("hp-26", true).length);
			// A key not listed here plays no second clip.
			switch (sirop) {
			case "smoloko":
				AudioLangSource.PlayOneShot (LanguageAudio.GetSoundByName ("hp-31", true));
				break;
			case "klen":
				AudioLangSource.PlayOneShot (LanguageAudio.GetSoundByName ("hp-29", true));
				break;
			case "med":
				AudioLangSource.PlayOneShot (LanguageAudio.GetSoundByName ("hp-30", true));
				break;
			case "vanil":
				AudioLangSource.PlayOneShot (LanguageAudio.GetSoundByName ("hp-28", true));
				break;
			case "malina":
				AudioLangSource.PlayOneShot (LanguageAudio.GetSoundByName ("hp-32", true));
				break;
			case "shoco":
				AudioLangSource.PlayOneShot (LanguageAudio.GetSoundByName ("hp-27", true));
				break;
			}
		}
		stopsound = false;
	}

	void addsirop(){
		// This checks that the button is held rather than just pressed, so every frame of a drag
		// over the object adds one point.
		if(Input.GetMouseButton (0)){
			mouspositin = Camera.main.ScreenToWorldPoint (Input.mousePosition);//определяем позитион моу на блин 2 (то есть перемещение по нему)
			ray = Camera.main.ScreenPointToRay (Input.mousePosition); 
			if (Physics.Raycast (ray, out hit)) {
				if (hit.collider.gameObject.name == "блин2") {//если луч пересекается в маус позитион с блин2 то добавляем точку сиропа
					mouspositin = Input.mousePosition;
					if (IsSirop == true) {
						// The hit point is flattened to z = 0 before it is stored.
						newListParticle.GetComponent<LineParticle>().pointVector3.Add(new Vector3 (hit.point.x,  hit.point.y, 0));
						// After this assignment m_Points and pointVector3 are the same list
						// object, so later Adds reach both.
						newListParticle.GetComponent<LineParticle>().m_Points = newListParticle.GetComponent<LineParticle>().pointVector3;
					}
					else {
						//запустить партикл сиропа
						newListParticle = Instantiate (InstGameObject);
						// The new stroke is parented to the object found by name, so it moves with
						// that object.
						newListParticle.transform.parent = GameObject.Find ("блин2").transform;
						newListParticle.GetComponent<LineParticle>().pointVector3.Add(new Vector3 (hit.point.x,  hit.point.y, 0));
						newListParticle.GetComponent<LineParticle>().m_Points = newListParticle.GetComponent<LineParticle>().pointVector3;
						IsSirop = true;
					}
					// Both color keys hold siropColor and both alpha keys are 1, so the whole line
					// is one solid opaque color. For example, "shoco" gives (210, 105, 30) from
					// start to end.
					GradientColorKey[] colorKey = new GradientColorKey[2];
					GradientAlphaKey[] alphaKey = new GradientAlphaKey[2];
					colorKey[0].color = siropColor;
					colorKey[0].time = 0.0f;
					colorKey[1].color = siropColor;
					colorKey[1].time = 1.0f;
					alphaKey[0].alpha = 1;
					alphaKey[0].time = 0.0f;
					alphaKey[1].alpha = 1.0f;
					alphaKey[1].time = 1.0f;
					newListParticle.GetComponent<LineParticle> ().m_ColorLine.SetKeys(colorKey, alphaKey);


				}
			}
		}
		// Releasing the button ends the stroke; the next hit then takes the instantiate branch.
		if (Input.GetMouseButtonUp (0)) {
			IsSirop = false;
		}
	}

}
