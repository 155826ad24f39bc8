/*
 * Easing curves for progress k in 0..1; the out variants mirror the in variants, for example
 * EaseOutPower(0.5, 2) = 0.75.
 */
using UnityEngine;

public class MathHelper : MonoBehaviour
{
	public static float EaseCube(float k)
	{
		return k * k * k;
	}

	public static float EaseCubeOut(float k)
	{
		return (k - 1) * (k - 1) * (k - 1) + 1;
	}

	public static float EaseOutPower(float k, int p)
	{
		int sign = (p % 2 == 0) ? -1 : 1;
		return sign * Mathf.Pow(k - 1, p) + 1;
	}

	public static float EaseInPower(float k, int p)
	{
		return Mathf.Pow(k, p);
	}

}
