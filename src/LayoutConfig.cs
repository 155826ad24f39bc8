/*
 * Shrinks the gameboard evenly when this rect is narrower than 780 units; a width of 390 gives
 * scale 0.5.
 */
using UnityEngine;

public class LayoutConfig : MonoBehaviour 
{
	public RectTransform gameboard;

	private void Awake() 
	{

	}

	private void Start () 
	{
		RectTransform tr = (RectTransform)transform;
		Vector2 size = tr.sizeDelta;
		if (size.x < 780) {
			float scale = size.x / 780f;
			gameboard.localScale = new Vector3(scale, scale, 1f);
		}
	}
}
