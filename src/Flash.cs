/*
 * Fades a sprite overlay up and back down. RobFlash sets the sprite, both speeds and the peak
 * alpha, then starts the rise. Update drives a three-state flag: true raises alpha until maxA,
 * false lowers it to 0, and null leaves it idle.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
    public SpriteRenderer flash;
    /// <summary>
    /// null means no flash is running, true means fading in, and false means fading out.
    /// </summary>
    bool? flashA;
    float szybkoscRoz = 8, szybkoscGas = 1, maxA = 0.02f;

    private void Start()
    {
        Color c = flash.color;
        c.a = 0;
        flash.color = c;
    }

    private void Update()
    {
        if (flashA == true)
        {
            Color c = flash.color;
            // The clamp stops alpha at maxA, which makes the test below switch to fading out.
            c.a = Mathf.Clamp(flash.color.a + Time.deltaTime * szybkoscRoz, 0, maxA);
            flash.color = c;
            if (c.a >= maxA) flashA = false;
        }
        else if (flashA == false)
        {
            Color c = flash.color;
            c.a = Mathf.Clamp(flash.color.a - Time.deltaTime * szybkoscGas, 0, maxA);
            flash.color = c;
            // Clamping at 0 makes this exact comparison reachable, which ends the flash.
            if (c.a == 0) flashA = null;
        }
    }

    public void RobFlash(float szybkoscRozjasniania, float szybkoscGaszenia, float maxAlfa, Sprite sr)
    {
        flash.sprite = sr;
        szybkoscRoz = szybkoscRozjasniania;
        szybkoscGas = szybkoscGaszenia;
        maxA = maxAlfa;
        flashA = true;
    }
}
