/*
 * Runs a hold-and-drag step: holding the mouse over the "л" collider removes ketc's BoxCollider
 * and plays its "ketchup" clip, after which dragging makes ket follow the cursor and drops objket
 * copies where the 3D ray hits, parenting them under "яйцо 1". After two seconds of dragging, or
 * when NextScene is called, ket is reset, clip "hp-71" plays once and a coroutine switches to the
 * Eating scene with that object kept.
 */
using UnityEngine;
using System.Collections;


public class stolegs : MonoBehaviour
{
    public GameObject ket;


    public GameObject objket;

    public GameObject btn;

    public Vector3 mouspositin;
    public Ray ray;
    public RaycastHit hit;
    public int sort;
    public int kus;
    private float timer;
    private bool active;
    private bool activeris;
    private bool actketch;


    private Vector3 startpos;


    public Animator ketc;
    public Animator stol;

    public float dista1, dista2, dista3, dista4;

    public AudioSource AudioLangSource;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        btn.SetActive(false);
        actketch = true;
        stol.Play("stol");
        kus = 0;
        ketc.Play("idle");
        active = true;
        startpos = ket.transform.position;
        AudioController.PlaySound("hp-70");
        // -1 is SleepTimeout.NeverSleep, so the screen stays on during the step.
        Screen.sleepTimeout = -1;


    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);


            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == "л")
                {
                    Destroy(ketc.GetComponent<BoxCollider>());
                    ketc.Play("ketchup");
                    activeris = true;
                }



                // Destroy is deferred to the end of the frame, so the collider still exists on the
                // frame it is removed and drawing starts on the next held frame; a hit tagged
                // "gran" blocks drawing.
                if (ketc.GetComponent<BoxCollider>() == false && hit.collider.tag != "gran" && activeris == true)
                {

                    ketchup();

                }

            }
        }
        // timer only grows inside ketchup() while active is true, so this fires after two seconds
        // of total dragging; actketch limits the sound and scene switch to one run.
        if (timer >= 2.0f)
        {
            active = false;
            ket.transform.position = startpos;
            ket.transform.rotation = Quaternion.identity;
            if (actketch == true)
            {
                AudioController.PlaySound("hp-71");
                actketch = false;
                StartCoroutine(wait());
            }




        }
        if (Input.GetMouseButtonUp(0))
        {
            ket.transform.position = startpos;
            ket.transform.rotation = Quaternion.identity;
        }
        
       
        

    }
    public void NextScene()
    {
        active = false;
        ket.transform.position = startpos;
        ket.transform.rotation = Quaternion.identity;
        if (actketch == true)
        {
            AudioController.PlaySound("hp-71");
            actketch = false;
            StartCoroutine(wait());
           
        }
    }

    IEnumerator wait()
    {
        // Waits the clip length plus one second so the switch comes after the clip ends.
        yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-71", true).length + 1f);
        EatingController.egs = true;
        DontDestroyOnLoad(GameObject.Find("яйцо 1"));
        OBTAVEL.SceneLoader.SwitchToScene(OBTAVEL.Scenes.Eating);
    }
    void ketchup()
    {
        if (Input.GetMouseButtonDown(0) && active)
        {
            AudioController.PlaySound("ketchup");
        }
        if (Input.GetMouseButton(0) && active == true)
        {
            btn.SetActive(true);
            ket.transform.rotation = new Quaternion(0, 0, 180, 0);
            timer += Time.deltaTime;
            mouspositin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            ket.transform.position = new Vector3(mouspositin.x, mouspositin.y, 0);





            Vector3 mousespawn;

            mouspositin = Input.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // hit is the field set by Update's raycast this frame, so each copy lands at that hit
            // point with z forced to 0.
            mousespawn = hit.point;

            Vector3 spawnpoz = new Vector3(hit.point.x, hit.point.y, 0);

            Instantiate(objket, spawnpoz, transform.rotation);
            sort++;

            // Every call rescales and re-parents all "ketch"-tagged objects, not just the new one.
            foreach (GameObject a in GameObject.FindGameObjectsWithTag("ketch"))
            {
                a.transform.localScale = new Vector3(0.05271447f, 0.05271447f, 0.05271447f);
                a.transform.parent = GameObject.Find("яйцо 1").transform;

            }
        }
    }

}
