/*
 * Fills the static squareColors palette in one of three ways. Randomize makes four hues hStep
 * degrees apart at a random saturation and value. FromParams makes seven colors from given
 * parameters. NewScheme uses four fixed RGB colors. Hue-based colors go through HsvToRgb.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorGenerator : MonoBehaviour {

    public List<Color> colors = new List<Color>();

    public static List<Color> squareColors = new List<Color>();
    
    void Awake () {
    }

    public static void Randomize() {
        // Clears the list in place, so anyone holding this list sees the new colors. FromParams
        // and NewScheme replace the list instead.
        squareColors.Clear();

        // These integer Random.Range calls exclude the max, so hStep falls in 80–99 and hStart in
        // 35–79. For example, hStart 50 and hStep 90 give hues 50, 140, 230 and 320.
        float hStep = Random.Range(80, 100);
        float hStart = Random.Range(35, 80);
        float saturation = Random.Range(0.7f, 1f);
        float val = Random.Range(0.8f, 1f);


        Debug.Log("FromParams(" + hStep + ", " + hStart + "," + saturation + ");" );

        var order = new List<int>() { 0, 1, 2, 3};
        for (var i = 0; i < order.Count; i++) {
            squareColors.Add (HsvToRgb(hStart + hStep * order[i], saturation, val));
        }

    }

    /// <summary>
    /// Builds seven colors in the listed multiplier order at full value. Multiplier 0 is swapped
    /// for a fixed hue of 58 at 0.72 saturation; the other hues may exceed 360, and HsvToRgb wraps
    /// them.
    /// </summary>
    static void FromParams(float hStep, float hStart, float saturation) {
        var order = new List<int>() { 4, 0, 3, 5, 1, 6, 2};
        
        var val = 1f;

        squareColors = new List<Color>();
        for (int i = 0; i < order.Count; i++) {
            if (order[i] == 0) {
                squareColors.Add(HsvToRgb(58, 0.72f, val));
            } else {
                squareColors.Add (HsvToRgb(hStart + hStep * order[i], saturation, val));
            }
        }
    }

     public static void NewScheme() {
        // Components are given as 0–255 and divided by 255f to get Unity's 0–1 range, with alpha
        // 1.
        squareColors = new List<Color>() {
            new Color(43, 165, 247, 255)/255f,
            new Color(249, 84, 40, 255)/255f,
            new Color(154, 209, 75, 255)/255f,
            new Color(244, 222, 49, 255)/255f
        };
    }


    /// <summary>
    /// h is in degrees and is wrapped into [0, 360); S and V are expected in 0–1. The sector i =
    /// floor(H/60) and the fraction f pick the formula. For h=90, S=1, V=1: hf=1.5, i=1, f=0.5,
    /// qv=0.5 and pv=0, giving (0.5, 1, 0).
    /// </summary>
    public static Color HsvToRgb(float h, float S, float V)
     {
        float H = h;
        while (H < 0) { H += 360; };
        while (H >= 360) { H -= 360; };
        float R, G, B;
        // Zero value gives black, and zero saturation gives a gray at level V.
        if (V <= 0)
        { R = G = B = 0; }
        else if (S <= 0)
        {
            R = G = B = V;
        }
        else
        {
            float hf = H / 60.0f;
            int i = (int)Mathf.Floor(hf);
            float f = hf - i;
            float pv = V * (1 - S);
            float qv = V * (1 - S * f);
            float tv = V * (1 - S * (1 - f));
            switch (i)
            {

                // Red is the dominant color

                case 0:
                    R = V;
                    G = tv;
                    B = pv;
                    break;

                // Green is the dominant color

                case 1:
                    R = qv;
                    G = V;
                    B = pv;
                    break;
                case 2:
                    R = pv;
                    G = V;
                    B = tv;
                    break;

                // Blue is the dominant color

                case 3:
                    R = pv;
                    G = qv;
                    B = V;
                    break;
                case 4:
                    R = tv;
                    G = pv;
                    B = V;
                    break;

                // Red is the dominant color

                case 5:
                    R = V;
                    G = pv;
                    B = qv;
                    break;

                // Just in case we overshoot on our math by a little, we put these here. Since its a switch it won't slow us down at all to put these here.

                case 6:
                    R = V;
                    G = tv;
                    B = pv;
                    break;
                case -1:
                    R = V;
                    G = pv;
                    B = qv;
                    break;

                // The color is not defined.

                default:
                    R = G = B = V; // Just pretend its black/white
                    break;
            }
        }
        return new Color(R, G, B);
    }



    private int Clamp(int i)
    {
        if (i < 0) return 0;
        if (i > 255) return 255;
        return i;
    }

}
