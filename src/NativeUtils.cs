/*
 * Opens the store details page for this app's own identifier.
 */
using UnityEngine;

public class NativeUtils 
{
	public static void OpenAppRatePage ()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);		
	}   
}
