/*
 * Switches a menu screen between block and hexagon looks by recoloring the background, swapping
 * large and small button sprites, showing the matching best score and morphing the logo. Start
 * applies whatever the static HexagonMode flag holds without animation, while the public switch
 * methods animate by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMod : MonoBehaviour
{
	public static bool IsTimeAttack;
	public static bool HexagonMode;
	/// <summary>
	/// Cleared by EnableHexagonMode and never set back here, so later Start calls stop pulsing the
	/// logo once hexagon mode has been shown.
	/// </summary>
	private static bool pulse = true;
	
	[SerializeField]
	private Color blockModeBgColor, hexModeBgColor;
	[SerializeField]
	private Image backgroundImage;
	[SerializeField]
	private Sprite blockLargeButtonSprite, hexLargeButtonSprite, blockSmallButtonSprite, hexSmallButtonSprite;
	[SerializeField]
	private Image[] buttonImages;
	[SerializeField]
	private Image[] smallButtonImages;
	[SerializeField]
	private LogoAnimation logo;
	[SerializeField]
	private Text scoreText;
	
	private void Start ()
	{
		if (pulse && !HexagonMode)
		{
			logo.Pulse ();
		}
		
		if (HexagonMode)
		{
			EnableHexagonMode (false);
		}
		else
		{
			DisableHexagonMode (false);
		}
	}
	
	public void EnableHexagonMode (bool animated = true)
	{
		backgroundImage.color = hexModeBgColor;
		
		for (int i = 0; i < buttonImages.Length; i++)
		{
			// Sliced draws the hex sprite stretched by its borders; DisableHexagonMode resets this
			// to Simple for block sprites.
			buttonImages [i].type = Image.Type.Sliced;
			buttonImages [i].sprite = hexLargeButtonSprite;
		}
		
		for (int i = 0; i < smallButtonImages.Length; i++)
		{
			smallButtonImages [i].sprite = hexSmallButtonSprite;
		}
		
		pulse = false;
		scoreText.text = "Best: " + GeneralSettings.HexHighScoreNumber;
		logo.TransitToHexagon (animated);
	}
	
	public void DisableHexagonMode (bool animated = true)
	{
		backgroundImage.color = blockModeBgColor;
		
		for (int i = 0; i < buttonImages.Length; i++)
		{
			buttonImages [i].type = Image.Type.Simple;
			buttonImages [i].sprite = blockLargeButtonSprite;
		}
		
		for (int i = 0; i < smallButtonImages.Length; i++)
		{
			smallButtonImages [i].sprite = blockSmallButtonSprite;
		}
		
		scoreText.text = "Best: " + GeneralSettings.HighScoreNumber;
		logo.TransitToCircle (animated);
	}
}
