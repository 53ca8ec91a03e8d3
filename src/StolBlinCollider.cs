using UnityEngine;

public class StolBlinCollider : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance. A 2D collision on any of them clears it.
    /// </summary>
    public static bool active;
	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
       
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        active = false;
    }


}
