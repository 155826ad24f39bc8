/*
 * On enable, shows either the hexagon or the block examples, paired by index, according to
 * GameMod.HexagonMode.
 */
using UnityEngine;

public class MenuHelpPopup : MonoBehaviour
{
	public GameObject[] blockExample;

	public GameObject[] hexExample;

	private void OnEnable()
	{
		// hexExample needs at least as many entries as blockExample.
		for (int i = 0; i < blockExample.Length; i++)
		{
			blockExample[i].gameObject.SetActive(!GameMod.HexagonMode);
			hexExample[i].gameObject.SetActive(GameMod.HexagonMode);
		}
	}
}
