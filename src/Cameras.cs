using UnityEngine;

public class Cameras : MonoBehaviour {
    public GameObject camerass,blin;
    public float x;

    public Cameras() { }
    // Use this for initialization

    void Start () {
        
    }
	
	// Update is called once per frame

	void Update () {
        // Keeps the camera's x and follows blin only vertically; z is pinned at -10 so the camera
        // stays in front of the 2D scene.
        Vector3 tempV = new Vector3(camerass.transform.position.x,blin.transform.position.y,-10);
        camerass.transform.position = tempV;
    }
}
