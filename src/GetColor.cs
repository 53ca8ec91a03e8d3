/*
 * Lets the player pick a syrup by clicking its 3D collider. The pick stores that syrup's colour in
 * Drawline.colorsirop and sets razreshitnalivat. Only the first matching click counts, because
 * selection then stays off for the life of this component.
 */
using UnityEngine;

public class GetColor : MonoBehaviour
{

	public Ray ray;

	public RaycastHit hit;

	bool selectcolor;

	/// <summary>
	/// Static, so other classes can read it. Start clears it, and it becomes true only on a
	/// matching pick.
	/// </summary>
	public static bool razreshitnalivat;

	void Start ()
	{
		razreshitnalivat = false;
		selectcolor = true;
		// Turns off screen dimming.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update ()
	{

		if (selectcolor) {

			if (Input.GetMouseButtonDown (0)) {
				
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				if (Physics.Raycast (ray, out hit)) {
					
					// Names are compared exactly. A hit on any other collider changes nothing and
					// leaves selection open for the next click.
					if (hit.collider.gameObject.name == "сгущеное молоко") {

						razreshitnalivat = true;
						Drawline.colorsirop = new Color32 (255, 239, 213, 255);
						Debug.Log(Drawline.colorsirop);
						selectcolor = false;
					}

					if (hit.collider.gameObject.name == "кленовый сироп") {
						
						razreshitnalivat = true;
						Drawline.colorsirop = new Color32 (255, 140, 0, 255);
						Debug.Log(Drawline.colorsirop);
						selectcolor = false;

					}

					if (hit.collider.gameObject.name == "мед") {
						
						razreshitnalivat = true;
						Drawline.colorsirop = new Color32 (255, 215, 0, 255);
						Debug.Log(Drawline.colorsirop);
						selectcolor = false;

					}

					if (hit.collider.gameObject.name == "ваниль") {
						
						razreshitnalivat = true;
						Drawline.colorsirop = new Color32 (255, 248, 220, 255);
						selectcolor = false;
						Debug.Log(Drawline.colorsirop);
					}

					if (hit.collider.gameObject.name == "ягодный сироп") {
						
						razreshitnalivat = true;
						Drawline.colorsirop = new Color32 (255, 0, 255, 255);
						selectcolor = false;
						Debug.Log(Drawline.colorsirop);
					}

					if (hit.collider.gameObject.name == "шоколадный сироп") {
						
						razreshitnalivat = true;
						Drawline.colorsirop = new Color32 (210, 105, 30, 255);
						selectcolor = false;
						Debug.Log(Drawline.colorsirop);
					}

				}
			}
		}
	}
}
