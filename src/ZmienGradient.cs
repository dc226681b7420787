/*
 * Fades a sprite's colour toward a target chosen by ZmienKolor over a fixed number of frames, with
 * each channel moving by a constant step per frame. The first call targets the first palette entry
 * and later calls pick a random entry.
 */
using UnityEngine;

public class ZmienGradient : MonoBehaviour
{
	public SpriteRenderer sr;
	public Color[] kolory;

    public float wIleKlatekZMienicKolor = 60;

	private Renderer rend;
	private int tmpKlatki = 0;
    private float[] szybkoscZmianyKoloru1 = new float[] { 0.001f, 0.001f, 0.001f };
	private float[] rgb = new float[3];
    private float[] rgbT = new float[3];
    private bool[] rgbStop = new bool[] { true, true, true };
    private bool pierwszyRaz = true;
    private Color c;

	private void Awake()
	{
	}

	private void Start()
	{
        rgb[0] = c.r;
        rgb[1] = c.g;
        rgb[2] = c.b;
    }

	private void Update()
	{
		// This counts frames, not time, so the fade's duration depends on frame rate.
		if (tmpKlatki < wIleKlatekZMienicKolor)
		{	
			for (int i = 0; i < rgb.Length; i++)
            {
                if (!rgbStop[i])
				{
					// Rising channels are capped at the target and falling ones are floored at it,
					// so each stops there instead of overshooting.
					rgb[i] = Mathf.Clamp01(Mathf.Clamp(rgb[i] + szybkoscZmianyKoloru1[i], 0, rgbT[i]));
				}
				else
				{
					rgb[i] = Mathf.Clamp01(Mathf.Clamp(rgb[i] - szybkoscZmianyKoloru1[i], rgbT[i], 1));
				}
            }
			tmpKlatki++;

			c = new Color(rgb[0], rgb[1], rgb[2]);
			sr.color = c;
		}
	}

	public void ZmienKolor()
	{
		tmpKlatki = 0;
		Color color = kolory[UnityEngine.Random.Range(0, kolory.Length)];
		if (pierwszyRaz)
		{
			color = kolory[0];
			pierwszyRaz = false;
		}
		
		rgbT[0] = color.r;
		rgbT[1] = color.g;
        rgbT[2] = color.b;
		// The step per frame is the channel's distance divided by the frame count. Example: red
		// going from 0.2 to 0.8 over 60 frames moves 0.01 per frame.
		szybkoscZmianyKoloru1 = CzasZmianyKoloru(rgbT, c);

		// A channel already at or above its target is marked to fall.
		rgbStop[0] = (rgbT[0] - c.r ) <= 0f ? true : false;
        rgbStop[1] = (rgbT[1] - c.g ) <= 0f ? true : false;
        rgbStop[2] = (rgbT[2] - c.b ) <= 0f ? true : false;
	}

	private float[] CzasZmianyKoloru(float[] tablicaKolorow, Color kolor)
    {
		float[] it = new float[3];
		it[0] = Mathf.Abs(tablicaKolorow[0] - kolor.r) / wIleKlatekZMienicKolor;
		it[1] = Mathf.Abs(tablicaKolorow[1] - kolor.g) / wIleKlatekZMienicKolor;
		it[2] = Mathf.Abs(tablicaKolorow[2] - kolor.b) / wIleKlatekZMienicKolor;
		return it;
	}
}
