/*
 * Test behaviour that starts the shared TestTimer and logs the thread id on Start, and stops the
 * timer on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class TestScript : MonoBehaviour 
{
	public Text text;
	public float offset;
	public float midValue;

	public List<Image> images;

	// Use this for initialization
	void Start ()
	{	
		TestTimer.Start();
		Debug.Log(System.Threading.Thread.CurrentThread.ManagedThreadId + "");
	}

	void OnDestroy ()
	{
		TestTimer.Stop();
	}
	
	void Update ()
	{
		Func<int> f = getVal;
	}

	int getVal ()
	{
		return 0;
	}
	
	public void OnValueChange (float v) {
		// Dividing atan by 1.57, close to half of pi, maps the result to about -1..1; v equal to
		// midValue with offset 0 shows 0.50.
		text.text = v + " = " + (Mathf.Atan((v / midValue) - offset) / 1.57).ToString("F2") + "";
	}
}
