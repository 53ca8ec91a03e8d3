/*
 * Stages and plays the eating scene for whichever dessert the static flags name. Awake clones the
 * object tagged "DontDestroy" onto tortInTarelka as Instans and hides the original under tort. For
 * each dessert it also sets scale, placement and sorting for the copy and for the object tagged
 * "DontDestroyFull". Start walks peppa for 3 seconds and then calls StartEating, which places and
 * shows the original and plays an eating animation. DestroyCake removes the plated copy, and the
 * wait coroutine, started by CakeController.EndEat, returns to the main scene, clears the flags
 * and, unless jam is set, destroys the dessert objects.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using OBTAVEL;

public class EatingController : MonoBehaviour
{

    public GameObject tort, DontDest, Instans, tortInTarelka, FullDontDest;

    public Animator peppa;
    SpriteRenderer[] sp;

    /// <summary>
    /// These static flags outlive the scene and choose the dessert. Each else-if chain acts only on
    /// the first true flag, and the chains in Awake and StartEating check the flags in different
    /// orders; jam follows its own path.
    /// </summary>
    public static bool torts = false, keks = false, blin = false, egs = false, IsEating = false, ekler = false, biscuit = false, iceCream = false, jam=false;

    /// <summary>
    /// Set in Awake; CakeController reaches this scene's controller through it.
    /// </summary>
    public static EatingController Instance { get; set; }

    /// <summary>
    /// Stages the carried dessert before any Start runs: the persistent object is copied onto the
    /// plate, and the original is hidden until StartEating shows it again for eating.
    /// </summary>
    private void Awake()
    {
        // peppa starts walking from local (0,-89); Start tweens it onward.
        peppa.Play("walk");
        peppa.gameObject.transform.localPosition = new Vector3(0f,-89f,0f);
        Instance = this;
        if(jam == false)
        {
            // An object tagged "DontDestroy" must exist here, or the lines after this fail on
            // null.
            DontDest = GameObject.FindWithTag("DontDestroy");
            DontDest.name = "DontDest";
            // The clone is made before the original is deactivated, because Instantiate copies the
            // active state; its spawn point is overridden once the copy is parented and its local
            // position set to zero.
            Instans = Instantiate(DontDest, new Vector2(-0.2f, 0.25f), Quaternion.identity);
            Instans.transform.parent = tortInTarelka.transform;
            DontDest.SetActive(false);
            Instans.transform.localPosition = new Vector3(0f, 0f, 0f);
            Debug.Log(ekler);
        }
        

        if (torts == true)
        {
            Instans.transform.localScale = new Vector3(1, 1, 1);
            Instans.GetComponent<SpriteRenderer>().sortingOrder = 48;
            // Once StartEating shows the original, it draws above the plated copy, 53 over 48.
            DontDest.GetComponent<SpriteRenderer>().sortingOrder = 53;
            FullDontDest = GameObject.FindWithTag("DontDestroyFull");
            Destroy(GameObject.Find("2"));


            FullDontDest.transform.localScale = new Vector3(0.2f, 0.2f);
            FullDontDest.transform.position = new Vector3(-0.65f, -0.437f);
            sp = FullDontDest.GetComponentsInChildren<SpriteRenderer>();
            foreach(var a in sp)

            {
                // Adding 50 keeps the children's relative layering: orders 3 and 5 become 53 and
                // 55.
                a.sortingOrder += 50;
            }

            

        }

        else if (keks == true)
        {
            Instans.transform.localScale = new Vector3(0.3492831f, 0.3492831f, 0.3492831f);
            Instans.transform.localPosition = new Vector3(-0.17f, 0.06f);
            GameObject.Find("plate_in").SetActive(false);
            FullDontDest = GameObject.FindWithTag("DontDestroyFull");
            Destroy(GameObject.Find("к 1 (1)"));

            FullDontDest.transform.localScale = new Vector3(0.2904704f, 0.2904704f);
            FullDontDest.transform.position = new Vector3(-0.113f, -0.567f);
            sp = FullDontDest.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {
               
                   a.sortingOrder += 50;
                   

            }

        }
        else if (ekler == true)
        {

            Instans.transform.localScale = new Vector3(0.5f, 0.5f, 0.4549635f);
            Instans.transform.localPosition = new Vector3(-1.302f, -0.264f);
            Instans.transform.Rotate(new Vector3(0, 0, 22.12f));
            GameObject.Find("plate_in").SetActive(false);
            FullDontDest = GameObject.FindWithTag("DontDestroyFull");
            FullDontDest.transform.localScale = new Vector3(0.05f, 0.05f, 0.4549635f);
            FullDontDest.transform.position = new Vector3(-0.438f, -0.586f);

            sp = Instans.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {
                a.sortingOrder += 50;
                

            }

            sp = FullDontDest.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {
               
                    a.sortingOrder += 50;
                    

            }

        }
        else if (biscuit == true)
        {

            Instans.transform.localScale = new Vector3(0.5922087f, 0.5764852f, 0.4549635f);
            Instans.transform.localPosition = new Vector3(-1.302f, -0.264f);
            Instans.transform.Rotate(new Vector3(0, 0, 22.12f));
            GameObject.Find("plate_in").SetActive(false);
            FullDontDest = GameObject.FindWithTag("DontDestroyFull");
            FullDontDest.transform.localScale = new Vector3(0.05f, 0.05f, 0.4549635f);
            FullDontDest.transform.position = new Vector3(-0.438f, -0.586f);

            sp = Instans.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {
                a.sortingOrder += 50;


            }

            sp = FullDontDest.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {

                a.sortingOrder += 50;


            }

        }
        else if (iceCream == true)
        {
            Instans.transform.localScale = new Vector3(1.678662f, 1.703782f, 0.4549635f);
            Instans.transform.localPosition = new Vector3(-1.23f, -0.02f);
            Instans.transform.Rotate(new Vector3(0, 0, 267.1895f));

            FullDontDest = GameObject.FindWithTag("DontDestroyFull");
            FullDontDest.transform.localScale = new Vector3(0.08693672f, 0.0869367f, 0.4549635f);
            FullDontDest.transform.position = new Vector3(-1.162f, -1.037f);
            FullDontDest.transform.Rotate(0f, 0f, 26.57f);

            sp = Instans.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {
                    a.sortingOrder += 50;
                   

            }

            sp = FullDontDest.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {
                a.sortingOrder += 50;


            }
        }
        else if (blin == true)
        {
            Instans.transform.localScale = new Vector3(1, 1, 1);
        }

        else if (egs == true)
        {
            Instans.transform.localScale = new Vector3(3,3 , 3);
            Instans.transform.Rotate(new Vector3(0, 0, 70));
            sp = Instans.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {
                // For egs, every sprite in the copy gets a fixed order of 47 instead of an offset.
                a.sortingOrder = 47;
                

            }
        }

        if(jam == true)
        {
            // With jam, no dessert object is cloned; only "plate_in" is hidden.
            GameObject.Find("plate_in").SetActive(false);
        }
        if (jam == false)
        {
            // Puts the hidden original under tort; StartEating later resets its local transform and
            // shows it.
            DontDest.transform.parent = tort.transform;
        }
    }

    private void StartEating()
    {

        // A duration of 0 makes this an instant jump, not a tween.
        peppa.gameObject.transform.DOLocalMove(new Vector3(241.9f, -40.5f), 0f);


        if (torts == true)
        {
            DontDest.transform.localScale = new Vector3(1, 1, 1);


        }
        
        else if (keks == true)
        {
            DontDest.transform.localScale = new Vector3(0.3492831f, 0.3492831f, 0.3492831f);
            FullDontDest = GameObject.FindWithTag("DontDestroyFull");
            Destroy(GameObject.Find("к 1 (1)"));
            Debug.Log(FullDontDest);
            sp = FullDontDest.GetComponentsInChildren<SpriteRenderer>();

        }
        else if (blin == true)
        {
            DontDest.transform.localScale = new Vector3(1, 1, 1);
        }

        else if (egs == true)
        {
            DontDest.transform.localScale = new Vector3(3, 3, 3);
            DontDest.transform.localScale = new Vector3(3, 3, 3);
            // Start set every sprite in DontDest, the root included, to 100; this later call puts
            // the root back to 46 while its children keep 100.
            DontDest.GetComponent<SpriteRenderer>().sortingOrder = 46;
        }
        else if (ekler == true)
        {

            DontDest.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        }
        else if (biscuit == true)
        {
            DontDest.transform.localScale = new Vector3(0.5476965f, 0.5631136f, 0.6f);
        }
        else if (iceCream == true)
        {
            // Turned once, below, where the ice cream's eating is chosen.
            DontDest.transform.localScale = new Vector3(1.678662f, 1.703782f, 0.4549635f);
            DontDest.transform.position = new Vector3(-0.83f, 1.15f);
        }

        if(jam == true)
        {
            // The jar stays visible during the walk only when jam is true; otherwise Start hides
            // it at once.
            GameObject.Find("банка (1)").SetActive(false);
            peppa.Play("eatingJam");
        }
        else if(iceCream == true)
        {
            DontDest.transform.localScale = new Vector3(1.678662f, 1.703782f, 0.4549635f);
            // Instead of being reset, the ice cream keeps its current rotation and turns a further
            // 200 degrees.
            DontDest.transform.Rotate(new Vector3(0, 0, 200));
            DontDest.transform.localPosition = new Vector3(-0.83f, 1.15f);
            DontDest.SetActive(true);
            peppa.Play("eating_cake");
        }
        else
        {
       
            // Zeroing the local rotation and position seats the dessert at the origin of tort,
            // which Awake made its parent.
            DontDest.transform.localRotation = Quaternion.identity;
            DontDest.transform.localPosition = new Vector3(0f,0f);

            DontDest.SetActive(true);
            peppa.Play("eating_cake");
        }

       
    }
    // Use this for initialization
    void Start()
    {
        if(blin == true)
        {
            // FindChild looks only among the direct children of the plated copy.
            Instans.transform.FindChild("блин21").GetComponent<SpriteRenderer>().sortingOrder = 46;
            Instans.transform.FindChild("блин22").GetComponent<SpriteRenderer>().sortingOrder = 46;
            Instans.transform.FindChild("блин1").GetComponent<SpriteRenderer>().sortingOrder = 46;
        }
        else if(egs == true)
        {
            sp = DontDest.GetComponentsInChildren<SpriteRenderer>();
            foreach (var a in sp)

            {
                    // DontDest is still hidden at this point; these orders apply once StartEating
                    // shows it.
                    a.sortingOrder = 100;

            }
        }

        // The walk takes 3 seconds; when it completes, StartEating switches to the eating pose.
        peppa.gameObject.transform.DOLocalMove(new Vector3(241.2f, -68.1f), 3).OnComplete(StartEating);
        if (jam == false)
        {
            GameObject.Find("банка (1)").SetActive(false);
        }

        

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DestroyCake ()
        {
        // With jam, Instans is never created.
        if(jam == false)
        {
            Destroy(Instans);
        }
            
        }

    public IEnumerator wait()
        {
        // Waiting 0 seconds still defers the rest of the coroutine to a later frame.
        yield return new WaitForSeconds(0);
        if(jam == true)
        {
            AudioController.PlaySound("hp-163");
            // The scene switch waits for the length of the clip that LanguageAudio returns for
            // "hp-163", so the sound plays before the scene changes.
            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-163").length, () => { SceneLoader.SwitchToScene(Scenes.main); });
        }
        else
        {
            SceneLoader.SwitchToScene(Scenes.main);
        }
            
             // The flags are cleared at once, before the delayed switch for jam runs, so the next
             // visit starts with no dessert chosen.
             keks = false;
            torts = false;
             blin = false;
             egs = false;
         biscuit = false;
         ekler = false;
         iceCream = false;

        if (jam == false)
        {
            // jam is cleared only after this check, because the check depends on it.
            Destroy(DontDest);
            Destroy(FullDontDest);
            Destroy(Instans);
        }

        jam = false;
        // IsEating becomes true only after a meal has been finished through this coroutine.
        IsEating = true;
        }
}
