/*
 * Persists across scene loads and, every frame, shows MainPause unless the active scene is one of
 * five listed by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseInit : MonoBehaviour {

	public GameObject MainPause;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		// Any other scene name, including newly added scenes, shows the pause.
		if(SceneManager.GetActiveScene().name != "InitScene" && SceneManager.GetActiveScene().name != "OBTAVEL_Splash" && SceneManager.GetActiveScene().name != "Push" && SceneManager.GetActiveScene().name != "MainMenu" && SceneManager.GetActiveScene().name != "main")
		{
			MainPause.SetActive (true);
		}
		else
		{
			MainPause.SetActive (false);
		}
	}
}
