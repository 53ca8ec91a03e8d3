/*
 * Lets the mouse drag any object with a 2D collider and drop it onto the object named "блин1".
 * While button 0 is held, DragOrPickUp picks up the first hit or moves the held object; on
 * release, DropItem either attaches the object under "блин22" when the two overlap or sends it
 * back. The third drop on an instance sets the static Drawline.pancakeDone. The static
 * stolblin.dest flag is cleared in Start, and this object is destroyed when the flag is set.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider2D))]
public class DragAndDropIngridient : MonoBehaviour
{
    bool draggingItem = false;
    GameObject draggedObject;
    Vector2 touchOffset;
    Vector2 startpos, startscale;
    /// <summary>
    /// Counts every drop, overlapping or not, so only the third drop sets pancakeDone.
    /// </summary>
    int perenos = 0;
    public GameObject tarelka;
    Bounds bounds1, bounds2, bounds3, bounds4;
    float dist;
    void Start()
    {
        stolblin.dest = false;
    }
    // Update is called once per frame
    void Update()
    {
        Debug.Log(dist);
        if (HasInput)
        {
            DragOrPickUp();
        }
        else
        {
            if (draggingItem)
                DropItem();
        }

        if (stolblin.dest)
        {
            Destroy(this.gameObject);
        }
    }
    Vector2 CurrentTouchPosition
    {
        get
        {
            Vector2 inputPos = Input.mousePosition;
            return Camera.main.ScreenToWorldPoint(inputPos);
        }
    }
    void DragOrPickUp()
    {
        var inputPosition = CurrentTouchPosition;

        if (draggingItem)
            draggedObject.transform.position = inputPosition + touchOffset;
        else
        {           
            // A zero direction tests the touch point alone, so it hits what lies at the touch point;
            // the hits are not sorted by sprite order.
            RaycastHit2D[] touches = Physics2D.RaycastAll(inputPosition, Vector2.zero, 0.5f);

            if (touches.Length > 0)
            {
                var hit = touches[0];
                if (hit.transform != null)
                {
                    draggingItem = true;
                    draggedObject = hit.transform.gameObject;
                    startpos = draggedObject.transform.position;
                    Debug.Log(hit.transform.lossyScale);
                    // Keeps the grab point instead of snapping the centre to the cursor: an object
                    // at (1,1) grabbed at (1.2,0.9) gives an offset of (-0.2,0.1), so moving the
                    // cursor to (2,2) places it at (1.8,2.1).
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
    void DropItem()
    {
        

        // Objects named "блин1" and "блин22" must exist when the item is dropped; overlap is
        // judged by renderer bounds, not by colliders.
        bounds4 = GameObject.Find("блин1").GetComponent<Renderer>().bounds;
        tarelka = GameObject.Find("тарелка");
        bounds1 = draggedObject.GetComponent<Renderer>().bounds;
        if (bounds1.Intersects(bounds4))
        {

            Destroy(draggedObject.GetComponent<BoxCollider2D>());
            // Removing the collider and this component means the placed object can't be picked up
            // again; Destroy takes effect later, so the rest of DropItem still runs.
            Destroy(draggedObject.GetComponent<DragAndDropIngridient>());
            AudioController.PlaySound("decor");
            draggedObject.transform.parent = GameObject.Find("блин22").transform;
        }
        else
        {
            draggedObject.transform.position = startpos;
        }

        
        perenos = perenos + 1;


        if (perenos == 3)
        {
            Drawline.pancakeDone = true;
        }
        draggingItem = false;
    }
}
