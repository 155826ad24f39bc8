/*
 * Static helpers that hand off to the platform: open the store rating page or the developer page,
 * share the app's store link, and start a feedback email whose subject ends with the app version.
 */
using UnityEngine;

public class SystemUtils 
{
	private const string supportEmail = "feedback@studio.example";
	
	/// <summary>
	/// Built once, when the class is first used, from the app identifier.
	/// </summary>
	private static readonly string appLink = "https://play.google.com/store/apps/details?id=" + Application.identifier;
	private static readonly string devPage = "market://search?q=pub:ExampleStudio";
	
	public static void OpenAppRate ()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
	}
	
	public static void OpenDeveloperPage ()
	{
		Application.OpenURL(devPage);
	}
	
	public static void ShowShareDialog ()
	{
		FMNativeUtils.Instance.OpenShareDialog (appLink, string.Empty);
	}
	
	public static void SendEmailFeedback ()
	{
		FMNativeUtils.Instance.SendEmail ("Feedback Just Make 10!" + Application.version, string.Empty, supportEmail);
	}
}
