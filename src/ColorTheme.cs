/*
 * Global access point to palette and text colors set in the Inspector. The first instance to wake
 * becomes Instance; later ones remove only this component, not their GameObject.
 */
using UnityEngine;

public class ColorTheme : MonoBehaviour {

	public Color[] colors;

    public Color textOneToNine, textTenPlus;

    public static ColorTheme Instance {
        get;
        private set;
    }

    void Awake () {
        if (Instance != null) {
            Destroy(this);
            return;
        }

        Instance = this;
    }
}
