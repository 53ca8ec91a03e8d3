using UnityEngine;

/// <summary>
/// The eclair scene, one step at a time: a tap on a step's object (by name or tag) while action
/// holds the step's stage plays the object's clip, and the clip's events (EventSoundController) move
/// action on. The butter is cut with the knife, as in the biscuit bowl, and its pieces fall into the pan.
/// </summary>
public class Ekler : MonoBehaviour
{
    public static Ekler Instance;
    /// <summary> The stage the recipe is at; set by the clips' events. </summary>
    public static int action;
    /// <summary> Butter pieces that have reached the pan. </summary>
    public static int EnterCollider;
    /// <summary> Cleared while an egg's clip plays; EndEgs sets it again, so eggs go one at a time. </summary>
    public static bool IsEgsEnabled;

    public Animator ButterAnimator;

    Vector3 pressmouse;
    bool IsPressed = false;
    bool IsSlicer = false;

    private void Start()
    {
        Instance = this;
        action = 0;
        EnterCollider = 0;
        IsEgsEnabled = true;
        CamProperties.CamSize.CamStartProperties(Camera.main);
    }

    private void OnEnable()
    {
        EasyTouch.On_TouchStart += Tap;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= Tap;
    }

    private void Update()
    {
        Slicer();
        ColliderInPan();
    }

    private void Tap(Gesture gesture)
    {
        GameObject picked = gesture.pickedObject;
        if (picked != null)
        {
            // Water, then the glass into the pan: WaterEnd sets 2; Glass, PanStart and GlassEnd
            // set 4, 5 and 7.
            if (picked.name == "water" && action == 0)
            {
                picked.GetComponent<Animator>().Play("water");
            }
            if (picked.name == "glass" && action == 2)
            {
                picked.GetComponent<Animator>().Play("glass");
            }

            // The knife comes out for the butter; the stage waits at 8 while it is cut and its
            // pieces fall into the pan, until the butter clip's SlicerEnd sets 9.
            if (picked.name == "maslo" && action == 7)
            {
                picked.GetComponent<Animator>().Play("botter");
                lookat.IsKnife = true;
                IsSlicer = true;
                action = 8;
            }

            if (picked.tag == "sol" && action == 9)
            {
                picked.GetComponent<Animator>().Play("salt");
            }

            // Flour spoon by spoon: each Flour event adds one, and the flour is in at 21.
            if (picked.tag == "muka" && action >= 11 && action <= 20)
            {
                picked.GetComponent<Animator>().Play("flour");
            }

            // Each egg adds 3 (EgsAction), from 21 to 30.
            if (picked.tag == "egs" && action >= 21 && action < 30 && IsEgsEnabled)
            {
                IsEgsEnabled = false;
                picked.GetComponent<Animator>().Play("egs");
            }

            if (picked.name == "mixer" && action == 30)
            {
                picked.GetComponent<Animator>().Play("mixprotein");
            }
            if (picked.name == "syringe" && action == 31)
            {
                picked.GetComponent<Animator>().Play("syringe");
            }
            if (picked.name == "tray" && action == 35)
            {
                picked.GetComponent<Animator>().Play("oventray");
            }
            if (picked.name == "oven" && action == 38)
            {
                picked.GetComponent<Animator>().Play("closedoor");
            }
            if (picked.name == "cream" && action == 45)
            {
                picked.GetComponent<Animator>().Play("pena");
            }
            if (picked.name == "glaze" && action == 52)
            {
                picked.GetComponent<Animator>().Play("glaze");
            }
        }
    }

    /// <summary>
    /// While the knife is out, a press marks where a cut starts and the release cuts every sprite
    /// along the line to the pointer. Six pieces end the cutting: each then counts itself once in
    /// the pan (ColliderEnterPan).
    /// </summary>
    void Slicer()
    {
        if (IsSlicer == true)
        {
            Vector3 v_mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButton(0))
            {
                if (IsPressed == false)
                {
                    pressmouse = v_mouse;
                }
                IsPressed = true;
            }
            else
            {
                if (IsPressed)
                {
                    SpriteSlicer2D.SliceAllSprites(pressmouse, v_mouse);
                    AudioController.PlaySound("knife");
                }
                IsPressed = false;
            }
            if (GameObject.FindGameObjectsWithTag("bootter").Length >= 6)
            {
                lookat.IsKnife = false;
                IsSlicer = false;
                foreach (GameObject piece in GameObject.FindGameObjectsWithTag("bootter"))
                {
                    piece.AddComponent<ColliderEnterPan>();
                    piece.tag = "butterCol";
                }
            }
        }
    }

    /// <summary>
    /// At three pieces in the pan the butter clip plays, whose SlicerEnd moves on; setting -100
    /// keeps the count from reaching 3 again.
    /// </summary>
    void ColliderInPan()
    {
        if (EnterCollider >= 3)
        {
            EnterCollider = -100;
            ButterAnimator.Play("slicer");
        }
    }

    /// <summary> An egg went into the dough; three eggs bring the dough to the mixing stage (30). </summary>
    public void EgsAction()
    {
        action += 3;
    }

    /// <summary>
    /// Moves and zooms the camera after DelayCall seconds, back from the start view first when
    /// restart is set. Arguments in the order delay, size, x, time, restart, y.
    /// </summary>
    public void CamSize(float DelayCall, float OrthoSizeCam, float PosXCam, float TimeTween, bool restart, float PosYCam)
    {
        CamProperties.CamSize.CamProperties(PosXCam, PosYCam, OrthoSizeCam, TimeTween, restart, DelayCall);
    }
}
