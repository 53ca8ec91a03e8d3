/*
 * Runs a two-mode spawning step on tort: pressing the "1ш" object enters krem mode, and pressing
 * "ш" afterwards enters roza mode, each playing its animator clip and returning to idle a second
 * later. While the mouse is held within one unit of tort and the 3D ray hits something not tagged
 * "gran", krem mode spawns a copy of kr every frame and roza mode spawns a copy of roza once per
 * press, each at the ray hit. Spawned copies are parented to the first of kusok1 to kusok5 within
 * a fixed distance, or destroyed. Once both kinds have been spawned the next button appears, and
 * nexting ends the step.
 */
using UnityEngine;
using System.Collections;

public class stoltort : MonoBehaviour
{
    public Ray ray;
    public RaycastHit hit;
    public Ray ray1;
    public RaycastHit hit1;
    public GameObject krem;
    public GameObject roza;

    public GameObject kr;
    public GameObject nextbutton;
    public GameObject nextbutton2;

    public GameObject sp1, sp2;
    public GameObject ingridient;


    public Animator RozaAnimator;

    public Animator KremAnimator;

    public Animator ryka;
    

    /// <summary>
    /// True means the first phase; the roza branches below require it to be false.
    /// </summary>
    bool whiteKream = true;

    public Vector3 mouspositin;
    public Vector3 starposroza;
    public Vector3 startposkrem;
    public bool activroza;
    public bool activkrem;
    public bool onesp;
    public bool twosp;
    public bool activepena;
    public bool activeing;
    public int sort;
    public int col;
    private Vector3 mousepos;
    private Vector3 tortpos;
    public float dist;
    public float dista1, dista2, dista3, dista4, dista5;
    public GameObject tort;
    public GameObject vtort, niztort;

    public AudioSource AudioLangSource;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        ryka.Play("ryka1");
        starposroza = sp1.transform.position;
        startposkrem = sp2.transform.position;
        KremAnimator.Play("idle");
        RozaAnimator.Play("idle");
        activroza = false;
        activkrem = false;
        whiteKream = true;
        activepena = true;
        activeing = false;
        sort = 100;
        col = 1;
        if (GameSettings.IsSoundsEnabled())
        {

            AudioController.PlaySound("hp-61");
        }
        Screen.sleepTimeout = -1;
    }

    // Update is called once per frame
    void Update()
    {
        // The templates are set before spawning because Instantiate copies their sortingOrder:
        // sort starts at 100, so the first copy gets 100, the next 101, and later copies draw over
        // earlier ones.
        kr.GetComponent<SpriteRenderer>().sortingOrder = sort;
        roza.GetComponent<SpriteRenderer>().sortingOrder = sort;


        if (activeing == true)
        {
            ingridient.SetActive(true);
        }
        // Everything below runs only until nexting clears activepena.
        if (activepena == true)
        {
            

            // onesp and twosp are set by the first kr spawn and the first roza spawn, and nothing
            // shown clears them, so once shown the button stays until nexting hides it.
            if (onesp == true && twosp == true)
               
            {
               

                nextbutton.SetActive(true);
            }





           

            // The cursor's world point is measured against tort's x and y with z fixed at -10;
            // dist <= 1 below is the spawning range.
            tortpos = new Vector3(tort.transform.position.x, tort.transform.position.y, -10);
            mousepos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            dist = Vector3.Distance(Camera.main.ScreenToWorldPoint(mousepos), tortpos);





            if (Input.GetMouseButton(0))
            {

                mouspositin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // A miss leaves hit with a null collider, which the spawning checks below test
                // before spawning.
                if (Physics.Raycast(ray, out hit))
                {
                    // Krem mode is entered only on the press frame over "1ш" and only while
                    // whiteKream is true.
                    if (hit.collider.gameObject.name == "1ш" && whiteKream == true && Input.GetMouseButtonDown(0))
                    {
                        if (GameSettings.IsSoundsEnabled())
                        {
                            AudioController.ReleaseStreams();
                            AudioController.PlaySound("hp-62");
                        }
                        KremAnimator.Play("krem");
                        // wait returns both animators to idle a second later.
                        StartCoroutine(wait());
                        activroza = false;
                        activkrem = true;

                    }
                    // A nozzle is chosen when it is pressed, not again while it is held. Rose mode
                    // can only begin while cream is active. Because whiteKream flips here, the
                    // next check fires on the same touch. whiteKream is never set back,
                    // so cream cannot be reselected.
                    if (hit.collider.gameObject.name == "ш" && activkrem == true)
                    {

                        whiteKream = false;
                    }
                    if (hit.collider.gameObject.name == "ш" && whiteKream == false && Input.GetMouseButtonDown(0))
                    {
                        if (GameSettings.IsSoundsEnabled())
                        {
                            AudioController.ReleaseStreams();
                            AudioController.PlaySound("hp-62");
                        }
                        RozaAnimator.Play("roza");
                        StartCoroutine(wait());
                        activkrem = false;
                        activroza = true;

                    }

                }
            }
            // In krem mode sp1 is held at its start position while kremf moves sp2 with the
            // cursor.
            if (activkrem == true && whiteKream == true)
            {
                sp1.transform.position = starposroza;

                    if (Input.GetMouseButton(0) && dist <= 1 && hit.collider != null && hit.collider.gameObject.tag != "gran")
                {


                    kremf();

                }
            }
            // In roza mode sp2 is held instead and rozaf moves sp1.
            if (activroza == true && whiteKream == false)
            {
                sp2.transform.position = startposkrem;
                if (Input.GetMouseButton(0) && dist <= 1 && hit.collider != null && hit.collider.gameObject.tag != "gran")
                {


                    rozaf();

                }
            }
        }

    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        KremAnimator.Play("idle");
        RozaAnimator.Play("idle");
    }


    /// <summary>
    /// Moves sp1 with the cursor on every held frame but spawns only on the press frame, so one tap
    /// places one roza.
    /// </summary>
    void rozaf()
    {
        mouspositin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        sp1.transform.position = new Vector3(mouspositin.x, mouspositin.y, 0);
        if (Input.GetMouseButtonDown(0))
        {

           

            Vector3 mousespawn;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            twosp = true;
            // hit is the field from Update's raycast this frame, so the copy lands at that point
            // with z set to 0.
            mousespawn = hit.point;

            Vector3 spawnpoz = new Vector3(hit.point.x, hit.point.y, 0);


            Instantiate(roza, spawnpoz, transform.rotation);
            AudioController.PlaySound("topping");
            sort++;

            // Every roza-tagged object is re-tested on each spawn, not only the new one; each goes
            // to the first kusok within its own threshold, checked 1 to 5 (0.45, 0.5, 0.5, 0.3,
            // 0.37), or else is destroyed. For example, an object 0.4 from kusok1 and 0.2 from
            // kusok4 goes to kusok1.
            foreach (GameObject a in GameObject.FindGameObjectsWithTag("roza"))
            {
                dista1 = Vector3.Distance(a.transform.position, GameObject.Find("kusok1").transform.position);
                dista2 = Vector3.Distance(a.transform.position, GameObject.Find("kusok2").transform.position);
                dista3 = Vector3.Distance(a.transform.position, GameObject.Find("kusok3").transform.position);
                dista4 = Vector3.Distance(a.transform.position, GameObject.Find("kusok4").transform.position);
                dista5 = Vector3.Distance(a.transform.position, GameObject.Find("kusok5").transform.position);


                if (dista1 < 0.45f)
                {
                    a.transform.parent = GameObject.Find("kusok1").transform;
                }
                else if (dista2 < 0.5f)
                {
                    a.transform.parent = GameObject.Find("kusok2").transform;
                }
                else if (dista3 < 0.5f)
                {
                    a.transform.parent = GameObject.Find("kusok3").transform;
                }
                else if (dista4< 0.3f)
                {
                    a.transform.parent = GameObject.Find("kusok4").transform;
                }
                else if (dista5 < 0.37f)
                {
                    a.transform.parent = GameObject.Find("kusok5").transform;
                }
                else
                {
                    Destroy(a);
                }
            }

        }
    }
    /// <summary>
    /// Unlike rozaf, spawns a kr copy on every held frame, giving a continuous trail, while the
    /// topping sound plays only on the press frame.
    /// </summary>
    void kremf()
    {
        mouspositin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        sp2.transform.position = new Vector3(mouspositin.x, mouspositin.y, 0);

        

           


           
            mouspositin = Input.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            onesp = true;
            Vector3 mousespawn;
            mousespawn = hit.point;

            Vector3 spawnpoz = new Vector3(hit.point.x, hit.point.y, 0);
            Instantiate(kr, spawnpoz, transform.rotation);

        if (Input.GetMouseButtonDown(0))
        {
            AudioController.PlaySound("topping");
        }



        sort++;
            col++;
            // Same assignment as in rozaf: the first kusok within its threshold keeps the copy,
            // and copies near none are destroyed, so kr spawned away from every kusok vanishes at
            // once.
            foreach (GameObject a in GameObject.FindGameObjectsWithTag("krem"))
            {
                dista1 = Vector3.Distance(a.transform.position, GameObject.Find("kusok1").transform.position);
                dista2 = Vector3.Distance(a.transform.position, GameObject.Find("kusok2").transform.position);
                dista3 = Vector3.Distance(a.transform.position, GameObject.Find("kusok3").transform.position);
                dista4 = Vector3.Distance(a.transform.position, GameObject.Find("kusok4").transform.position);
                dista5 = Vector3.Distance(a.transform.position, GameObject.Find("kusok5").transform.position);


                if (dista1 < 0.45f)
                {
                    a.transform.parent = GameObject.Find("kusok1").transform;
                }
                else if (dista2 < 0.5f)
                {
                    a.transform.parent = GameObject.Find("kusok2").transform;
                }
                else if (dista3 < 0.5f)
                {
                    a.transform.parent = GameObject.Find("kusok3").transform;
                }
                else if (dista4 < 0.3f)
                {
                    a.transform.parent = GameObject.Find("kusok4").transform;
                }
                else if (dista5 < 0.37f)
                {
                    a.transform.parent = GameObject.Find("kusok5").transform;
                }
                else
                {
                    Destroy(a);
                }
            }
        
    }
   /// <summary>
   /// Ends the step: clearing activepena stops Update's input handling, activeing makes Update show
   /// ingredient each frame, EatingController.torts is set, and both "ш" objects and the button are
   /// removed.
   /// </summary>
   public void nexting()
    {


        activepena = false;
        activeing = true;
        ryka.Play("ryka4");
        EatingController.torts = true;

        if (GameSettings.IsSoundsEnabled())
        {
            AudioController.PlaySound("hp-63");
        }
        Destroy(GameObject.Find("ш"));
        Destroy(GameObject.Find("1ш"));
        nextbutton.SetActive(false);
    }
}
