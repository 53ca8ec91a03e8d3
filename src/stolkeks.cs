/*
 * Drives a drag-and-drop placement step: while the mouse is held, a 2D point test picks the sprite
 * under the cursor, which then follows the cursor with its grab offset; on release it is parented
 * to whichever of keks1 to keks4 is within 0.3 units or returns to where it was picked up. The
 * third release shows a button whose handler, butt, removes the "Иггридиенты" object and switches
 * to the Eating scene, after clip "hp-51" when sounds are on. The static stolblin.dest flag, when
 * set, destroys this component's object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class stolkeks : MonoBehaviour
{
    private bool draggingItem = false;
    private bool eatkeks = false;
    private bool pos;
    private bool zagl;
    private bool endsc;
    private GameObject draggedObject;
    private Vector2 touchOffset;
    private int perenos;
    private int deystvie;
    private int kolkeks;
    private int sort;

    public Animator protven;
    public Animator ruka;
    public GameObject button;
   
    public Ray ray;
    public RaycastHit hit;
    public float timeloadscene;

    public float dista1, dista2, dista3, dista4;

    private Vector3 startpos;
    private Vector3 startscale;

    public AudioSource AudioLangSource;

    float dist;

    void Awake()
    {
        // Cleared on Awake so a value left true earlier does not destroy this object on its first
        // Update.
        stolblin.dest = false;
    }
    void Start()
    {
        eatkeks = false;
        endsc = true;
        deystvie = 1;
        protven.Play("idle");
        eatkeks = false;
        kolkeks = 0;

        sort = 150;
        zagl = true;

        ruka.Play("ryka3");


        if (GameSettings.IsSoundsEnabled())
        {

            AudioController.PlaySound("hp-50");
        }

        Screen.sleepTimeout = -1;

    }
     

    void Update()
    {
        // pos is set on each follow frame and zagl on pick-up and drop, so the start position is
        // captured once per drag, on the frame after the first follow step; with an unmoved cursor
        // that equals the pick-up position because the grab offset is kept.
        if (pos == true && zagl == true)
        {
            startpos = draggedObject.transform.position;
            pos = false;
            zagl = false;
        }
        if (HasInput)
        {
            DragOrPickUp();
        }
        else if (draggingItem)
        {
           
            DropItem();
        }
        if (stolblin.dest == true)
        {
            Destroy(gameObject);
        }
    }
    IEnumerator WaitSound()
    {
        if (GameSettings.IsSoundsEnabled())
        {
            // Waits the length of the clip started in butt before keeping the tagged objects and
            // switching scenes; FindWithTag keeps only one object for each tag.
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-51", true).length);
            DontDestroyOnLoad(GameObject.FindWithTag("DontDestroy"));
            DontDestroyOnLoad(GameObject.FindWithTag("DontDestroyFull"));
            OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.Eating);
            EatingController.keks = true;
        }

    }

    Vector2 CurrentTouchPosition
    {
        get
        {
            //Mouse

            Vector2 inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            return inputPos;
        }
    }

    //Time to grab a icon
    void DragOrPickUp()
    {
        var inputPosition = CurrentTouchPosition;
        if (draggingItem)
        {
            //Get icon to follow the current touch position and have the same distance from the touch as when you started
            draggedObject.transform.position = inputPosition + touchOffset;
            // Raising sortingOrder every frame keeps the dragged sprite drawn above the others,
            // including ones dragged earlier.
            sort++;
            draggedObject.GetComponent<SpriteRenderer>().sortingOrder = sort;
            pos = true;
        }
        else
        {
            zagl = true;
            // A zero direction turns the cast into a point test, so only colliders under the
            // cursor are hit, and the first result becomes the dragged object.
            RaycastHit2D[] touches = Physics2D.RaycastAll(inputPosition, Vector2.zero, 0.5f);

            if (touches.Length > 0)
            {
                RaycastHit2D hit = touches[0];
                if (hit.transform != null)
                {
                    draggingItem = true;
                    draggedObject = hit.transform.gameObject;
                    //Stor the distance between the touch position and the icon's position
                    touchOffset = (Vector2)hit.transform.position - inputPosition;
                }
            }
        }
    }

    //Check if there is any mouse button down
    bool HasInput
    {
        get { return Input.GetMouseButton(0); }
    }
    //Time to drop a item
    void DropItem()
    {
        // Counts every release, including ones that snap back, so the button appears on the third
        // release even if no item was placed.
        perenos++;

        if (perenos == 3)
        {
            button.SetActive(true);
        }
        
        zagl = true;
        distan();
        draggingItem = false;
        
    }

    public void butt()
    {
        if (deystvie == 1)
        {
            eatkeks = true;
            Destroy(GameObject.Find("Иггридиенты"));


            if (GameSettings.IsSoundsEnabled()) {
                AudioController.PlaySound("hp-51");
                StartCoroutine(WaitSound());
            }


            else
            {
                // Without sounds the scene switch is requested at once, with the same objects kept
                // and the same flag set.
                OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.Eating);
                DontDestroyOnLoad(GameObject.FindWithTag("DontDestroy"));
                DontDestroyOnLoad(GameObject.FindWithTag("DontDestroyFull"));
                EatingController.keks = true;
            }
            button.SetActive(false);
        }


    }
    
    public void distan()
    {
        dista1 = Vector3.Distance(draggedObject.transform.position, GameObject.Find("keks1").transform.position);
        dista2 = Vector3.Distance(draggedObject.transform.position, GameObject.Find("keks2").transform.position);
        dista3 = Vector3.Distance(draggedObject.transform.position, GameObject.Find("keks3").transform.position);
        dista4 = Vector3.Distance(draggedObject.transform.position, GameObject.Find("keks4").transform.position);
        Debug.Log(dista1 + " " + dista2 + " " + dista3 + " " + dista4);

        // The first keks within 0.3 units wins, checked in order 1 to 4; removing the
        // BoxCollider2D keeps the point test from picking the placed item again.
        if (dista1 < 0.3f)
        {
            draggedObject.transform.parent = GameObject.Find("keks1").transform;
            AudioController.PlaySound("decor");
            Destroy(draggedObject.GetComponent<BoxCollider2D>());
            Destroy(draggedObject.GetComponent<DragAndDropIngridient>());
            zagl = true;
        }
        else if (dista2 < 0.3f)
        {
            AudioController.PlaySound("decor");
            draggedObject.transform.parent = GameObject.Find("keks2").transform;
            Destroy(draggedObject.GetComponent<BoxCollider2D>());
            Destroy(draggedObject.GetComponent<DragAndDropIngridient>());
            zagl = true;
        }
        else if (dista3 < 0.3f)
        {
            AudioController.PlaySound("decor");
            draggedObject.transform.parent = GameObject.Find("keks3").transform;
            Destroy(draggedObject.GetComponent<BoxCollider2D>());
            Destroy(draggedObject.GetComponent<DragAndDropIngridient>());
            zagl = true;
        }
        else if (dista4 < 0.3f)
        {
            AudioController.PlaySound("decor");
            draggedObject.transform.parent = GameObject.Find("keks4").transform;
            Destroy(draggedObject.GetComponent<BoxCollider2D>());
            Destroy(draggedObject.GetComponent<DragAndDropIngridient>());
            zagl = true;
        }
        else
        {
            // A drop near no keks puts the item back at startpos.
            draggedObject.transform.position = startpos;
            AudioController.PlaySound("decor");
        }



    }
}
