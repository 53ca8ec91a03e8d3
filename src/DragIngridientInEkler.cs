/*
 * Lets the player drag items with the mouse and drop them onto the objects in ListEkler. While the
 * left button is held, the object under the cursor is picked up and follows the cursor. On
 * release, DropItem attaches it to a list object within 0.3 units or may send it back to where it
 * started. After three releases the Button is shown, and nextscene keeps the dish and loads the
 * eating scene. Start clears the static stolblin.dest flag, and once the flag is set, Update
 * destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL;


public class DragIngridientInEkler : MonoBehaviour{
	private bool draggingItem = false;
	private GameObject draggedObject;
    private GameObject ObjectAttack;
	private Vector2 touchOffset;
    private Vector2 startpos;
    private Vector2 startscale;
    /// <summary>
    /// Counts releases, hits or misses. At 3, Update shows Button and sets it to 4 so this happens
    /// only once.
    /// </summary>
    private int perenos = 0;
    private int count = 0;
    public GameObject Button;
    Bounds bounds1;
    Bounds bounds2;
    Bounds bounds3;
    Bounds bounds4;

    float dista1;
    public List<GameObject> ListEkler;


    // Use this for initialization
    void Start() {
        stolblin.dest = false;
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-63");
    }
    float dist;
	// Update is called once per frame
	void Update() {
        if (perenos == 3)
        {
            Button.SetActive(true);
            perenos = 4;
        }
        Debug.Log(dist);

        if (HasInput)
		{
			
			DragOrPickUp();
		}
		else
		{
			if (draggingItem)
			{
				DropItem();
			}
		}

        if (stolblin.dest == true)
        {
            Destroy(this.gameObject);
        }
    }

	Vector2 CurrentTouchPosition
	{
		get
		{
			
			Vector2 inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			return inputPos;
		}
	}
    // Перемещения 
	void DragOrPickUp()
	{
		var inputPosition = CurrentTouchPosition;

		if (draggingItem)
		{
			draggedObject.transform.position = inputPosition + touchOffset;
		}
		else
		{
		
			// A zero direction makes this a point test at the cursor. Only touches[0] is checked,
			// so a first hit with a PolygonCollider2D blocks pickup.
			RaycastHit2D[] touches = Physics2D.RaycastAll(inputPosition, Vector2.zero, 0.5f);

			if (touches.Length > 0)
			{
				RaycastHit2D hit = touches[0];
				if (hit.transform != null && !hit.transform.gameObject.GetComponent<PolygonCollider2D>() )
				{
					draggingItem = true;
					draggedObject = hit.transform.gameObject;
                    startpos = draggedObject.transform.position;
                    Debug.Log(hit.transform.lossyScale);

                    // The offset keeps the object from snapping its centre to the cursor.
                    touchOffset = (Vector2)hit.transform.position - inputPosition;
                   
               }
			}
		}
	}
   
	bool HasInput
	{
		get
		{
			
			return Input.GetMouseButton(0);
		}
	}
    // Потеря 
	void DropItem()
	{
        count = 0;
        foreach (var n in ListEkler){
            dista1 = Vector3.Distance(draggedObject.transform.position, n.transform.position);
            // Each object in range takes the dragged item as its child, so the last match in list
            // order keeps it.
            if (dista1 < 0.3){
                
                // With its BoxCollider2D removed, the raycast cannot pick the item up again unless
                // it has another collider.
                Destroy(draggedObject.GetComponent<BoxCollider2D>());

                draggedObject.transform.parent = n.transform;
                AudioController.PlaySound("decor");
            }     
            else{
                count++;
                // The item returns to startpos only after nine misses, so with fewer than nine
                // list objects a missed drop stays where it fell.
                if(count >= 9){
                    draggedObject.transform.position = startpos;
                    count=0;
                }
            }
        }
        Debug.Log(dista1);

        perenos++;
        draggingItem = false;
        
    }

    	
    public void nextscene(){
        DontDestroyOnLoad(GameObject.Find("Блюдо"));
        EatingController.ekler = true;
        SceneLoader.SwitchToScene(Scenes.Eating);
    }
}
