/*
 * A static one-second System.Timers.Timer, created and started when the class is first used. Its
 * ticks run on thread-pool threads, as the logged thread id shows. Start and Stop act only when
 * the timer's Enabled state needs changing.
 */
using UnityEngine;
using System.Timers;

public static class TestTimer 
{
	private static Timer timer;
	private static ElapsedEventHandler bo;

	static TestTimer ()
	{
		Debug.Log ("TestTimer Log");

		timer = new Timer();
		timer.Interval = 1000;
		timer.Elapsed += Update;
		timer.Start();
	}

	static void Update (object o, ElapsedEventArgs args)
	{
		Debug.Log ("Some Log");
		Debug.Log ("asdasd" + System.Threading.Thread.CurrentThread.ManagedThreadId + "");
	}

	public static void Stop ()
	{
		if(timer.Enabled) {
			timer.Stop();
		}
	}

	public static void Start ()
	{
		if(!timer.Enabled) {
			timer.Start();
		}
	}
}
