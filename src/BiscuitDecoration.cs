using OBTAVEL;
using DG.Tweening;
using UnityEngine;

public class BiscuitDecoration : MonoBehaviour {

    public GameObject pudra;

    void Start()
    {
        AudioController.ReleaseStreams();
        AudioController.PlaySound("hp-107");
    }
    void OnEnable()
    {
        EasyTouch.On_TouchStart += Tap;
    }
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= Tap;
    }

    void Tap(Gesture gesture)
    {
        // The first tap dusts the biscuit; later taps are no longer taken, so only one switch is queued.
        if(gesture.pickedObject== pudra)
        {
            EasyTouch.On_TouchStart -= Tap;
            pudra.GetComponent<Animator>().Play("pudra");
            // Waits 7 s for the dusting animation. The object tagged "DontDestroyFull" is kept
            // across the load, and the flag tells the eating scene which dish it is.
            DOVirtual.DelayedCall(7, () =>
            {
                DontDestroyOnLoad(GameObject.FindWithTag("DontDestroyFull"));
                EatingController.biscuit = true;
                SceneLoader.SwitchToScene(Scenes.Eating);
            });
        }
    }
    void Update()
    {

    }
}
