using UnityEngine;

/// <summary>
/// The eclair scene, one step at a time. A step takes a tap on its object (by name or tag) while
/// action holds the step's stage, and plays the object's clip; the clip's events (EventSoundController)
/// move action on, which takes the next tap. Eggs go one at a time: each egg clip ends with EndEgs.
/// </summary>
public class Ekler : MonoBehaviour
{
    public static Ekler Instance;
    /// <summary> The stage the recipe is at; set by the clips' events. </summary>
    public static int action;
    /// <summary> Butter pieces that have reached the pan. </summary>
    public static int EnterCollider;
    public static bool IsEgsEnabled;

    /// <summary> Each step: first and last stage it is taken at, the object tapped, the clip played. </summary>
    private static readonly (int from, int to, string target, string clip)[] steps =
    {
        (0, 0, "water", "water"),          // WaterEnd: 2
        (2, 2, "glass", "glass"),          // Glass: 4, PanStart: 5, GlassEnd: 7
        (7, 7, "maslo", "slicer"),         // SlicerEnd: 9
        (9, 9, "sol", "salt"),             // SaltEnd: 11
        (11, 20, "muka", "flour"),         // Flour: +1 each spoon, FlourEnd: 18 after the first
        (21, 29, "egs", "egs"),            // Egs: EgsAction, EndEgs
        (30, 30, "mixer", "mixprotein"),   // EndMixProtein: 31
        (31, 31, "syringe", "syringe"),    // DoughEkler1-3, EndSuringe: 35
        (35, 35, "tray", "oventray"),      // OvenTrayEnd: 38
        (38, 38, "oven", "closedoor"),     // CloseDoor: 45
        (45, 45, "cream", "pena"),         // Pena: 48, Pena1: 50, Pena2: 52
        (52, 52, "glaze", "glaze"),        // EndGlaze: EklerDecoration.IsGlaze
    };

    /// <summary> Set by a tap, cleared when an event moves action on, so a clip is not started twice. </summary>
    private bool busy;
    private int lastAction;

    private void Start()
    {
        Instance = this;
        action = 0;
        lastAction = 0;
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
        if (action != lastAction)
        {
            lastAction = action;
            busy = false;
        }
    }

    private void Tap(Gesture gesture)
    {
        GameObject picked = gesture.pickedObject;
        if (picked == null)
            return;
        foreach (var step in steps)
        {
            bool egg = step.target == "egs";
            if (action < step.from || action > step.to || (picked.name != step.target && picked.tag != step.target))
                continue;
            if (egg ? !IsEgsEnabled : busy)
                return;
            if (egg)
                IsEgsEnabled = false;
            else
                busy = true;
            picked.GetComponent<Animator>().Play(step.clip);
            return;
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
