using UnityEngine;

/// <summary> Once the eclairs are glazed, the decorations come out. </summary>
public class EklerDecoration : MonoBehaviour
{
    public static bool IsGlaze;

    public GameObject decorations;

    private void Start()
    {
        IsGlaze = false;
    }

    private void Update()
    {
        if (IsGlaze)
        {
            IsGlaze = false;
            decorations.SetActive(true);
        }
    }
}
