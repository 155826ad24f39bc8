using UnityEngine;
using System.Collections;

public class StartMenu : MonoBehaviour
{
	[SerializeField] private SceneLoader sceneLoader;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DelayedLoad());
	}

	IEnumerator DelayedLoad ()
	{
		// Waits 0.7 s, then switches to the menu scene without the cover animation.
		yield return new WaitForSeconds (0.7f);
		sceneLoader.LoadSceneImmediately (SceneLoader.menu);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
