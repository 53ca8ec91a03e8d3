using OBTAVEL;
using UnityEngine;

/// <summary>
/// The pancake table. Syrup can be poured from the start; once the pancake is done
/// (Drawline.pancakeDone, set by the syrup line or the third topping) the toppings left on the
/// table go, and the pancake is carried to the eating scene.
/// </summary>
public class stolblin : MonoBehaviour
{
    public static bool dest;
    public static bool activesirop;

    private void Start()
    {
        dest = false;
        activesirop = true;
    }

    private void Update()
    {
        if (Drawline.pancakeDone && !dest)
        {
            dest = true;
            activesirop = false;
            EatingController.blin = true;
            DontDestroyOnLoad(GameObject.FindWithTag("DontDestroy"));
            SceneLoader.SwitchToScene(Scenes.Eating);
        }
    }
}
