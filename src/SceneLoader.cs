/*
 * Switches scenes behind a SceneLoadAnimation and keeps the previous and current AppScene in
 * static fields, so they survive the switch. LoadScene plays FadeIn and loads the scene once it
 * ends. Each new scene's loader starts with IsAnimating true, and clears it and raises SceneLoaded
 * when its animation's FadeOut ends. LoadSceneImmediately skips the animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class SceneLoader : MonoBehaviour 
{
	public Action SceneLoaded;

	public bool IsAnimating { get; private set; }

	[SerializeField] private SceneLoadAnimation loadingAnimation;

	public static readonly AppScene menu = new AppScene("menu");
	public static readonly AppScene blockgame = new AppScene("blockgame");
	public static readonly AppScene hexgame = new AppScene("hexgame");
	
	public static AppScene lastScene = menu;
	static AppScene currentScene = menu;
	
	void Awake ()
	{
		// Subscribed in Awake so the handler is attached before the animation's Start can run
		// FadeOut and finish at once.
		loadingAnimation.FadeOutFinished += delegate {
			IsAnimating = false;
			if(SceneLoaded != null) {
				SceneLoaded();
			}
		};
		IsAnimating = true;
	}

	public void LoadScene (AppScene scene)
	{
		IsAnimating = true;
		// The scene switch and the lastScene/currentScene update wait until the cover animation
		// has finished; the handler is attached first, as the base animation finishes at once.
		loadingAnimation.FadeInFinished += () => {
			SceneManager.LoadScene (scene.sceneName);
			lastScene = currentScene;
			currentScene = scene;
		};
		loadingAnimation.FadeIn ();
	}

	public void LoadSceneImmediately (AppScene scene)
	{
		SceneManager.LoadScene (scene.sceneName);
		lastScene = currentScene;
		currentScene = scene;
	}

	public void ManualFinishSceneLoading ()
	{
		loadingAnimation.FadeOut();
	}
}

public class AppScene 
{
	public readonly string sceneName;

	public AppScene (string sceneName)
	{
		this.sceneName = sceneName;
	}
}
