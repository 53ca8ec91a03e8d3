/*
 * Sends SceneLoader to the configured scene when KeyListener reports Escape. It listens only while
 * enabled, so a disabled object ignores the key.
 */
using UnityEngine;
using OBTAVEL;


public class SwitchBackToScene : MonoBehaviour
{
	public Scenes target_scene;

	void OnEnable()
	{
		KeyListener.OnKeyPressed += ProcessKey;
	}

	void OnDisable()
	{
		KeyListener.OnKeyPressed -= ProcessKey;
	}

	public void ProcessKey(KeyCode key)
	{
		if (key == KeyCode.Escape)
		{
			Action();
		}
	}

	public void Action()
	{
		SceneLoader.SwitchToScene(target_scene);
	}
}
