/*
 * Converts linear gain to decibels and back using 20·log10, so each function is the inverse of the
 * other.
 */
using UnityEngine;

public class VolumeConverter  {

    //unity to decibel
    public float LinearToDecibel(float linear)
    {
        float dB;

        // Zero would give negative infinity, so it maps to -144 dB; 0.5 gives about -6.02 dB.
        if (linear != 0)
            dB = 20.0f * Mathf.Log10(linear);
        else
            dB = -144.0f;

        return dB;
    }

    // decibel to unity

    public float DecibelToLinear(float dB)
    {
        // For example, -6.02 dB gives about 0.5 and 0 dB gives 1.
        float linear = Mathf.Pow(10.0f, dB / 20.0f);

        return linear;
    }

}
