/*
 * Base scene transition with no visuals: FadeIn and FadeOut report finishing at once. Subclasses
 * override them with animations that call the same notifiers when they are done.
 */
using UnityEngine;
using System;

public class SceneLoadAnimation : MonoBehaviour 
{
	public Action FadeInFinished;
	public Action FadeOutFinished;

	public bool playCloseAnimationOnStart = true;
	
	void Start ()
	{
		if (playCloseAnimationOnStart) {
			FadeOut();
		}
	}
	
	public virtual void FadeIn ()
	{
		OnFadeInFinished ();
	}
	
	public virtual void FadeOut ()
	{
		OnFadeOutFinished ();
	}

	protected void OnFadeInFinished()
	{
		if(FadeInFinished != null) {
			FadeInFinished();
		}
	}
	
	protected void OnFadeOutFinished()
	{
		if(FadeOutFinished != null) {
			FadeOutFinished();
		}
	}

}
