using UnityEngine;

/// <summary> The knife: shown and following the pointer while butter is being cut. </summary>
public class lookat : MonoBehaviour
{
    public static bool IsKnife;

    private void Update()
    {
        GetComponent<SpriteRenderer>().enabled = IsKnife;
        if (IsKnife)
        {
            Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(pointer.x, pointer.y, transform.position.z);
        }
    }
}
