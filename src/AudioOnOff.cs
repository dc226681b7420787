/*
 * Keeps the music and sound-effect switches in step with saved player preferences. On start it
 * reads each stored flag and applies it. Each toggle method writes its flag back, shows the
 * matching on or off button object, and sets the mixer parameter named after the matching mixer
 * group.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class AudioOnOff : MonoBehaviour {

    private const string muza = "muza";
    private const string sfx = "sfx";

    public GameObject SfxOn, SfxOff, MuzaOn, MuzaOff;
    public AudioMixer am;
    public AudioMixerGroup amgMuza, amgSfx;

    private void Start()
    {
        if (PlayerPrefs.GetInt(muza) == 1)
        {
            WlaczMuze(false);
        }
        else WlaczMuze(true);

        if (PlayerPrefs.GetInt(sfx) == 1)
        {
            WlaczSfx(false);
        }
        else WlaczSfx(true);
    }

    public void WlaczMuze(bool on)
    {
        // The stored value is inverted: 1 means muted, and 0 means on, which is also what an
        // unsaved key reads as.
        int a = 0;
        if (on == false)
        {
            a = 1;
        }
        PlayerPrefs.SetInt(muza, a);

        MuzaOn.SetActive(on);
        MuzaOff.SetActive(!on);
        int b = 0;
        if (on == false)
        {
            // -80 dB is the audio mixer's lowest volume, so it acts as silence, while 0 dB leaves
            // the group unchanged.
            b = -80;
        }
        else b = 0;
        // The parameter is looked up by the group asset's name, so the exposed mixer parameter
        // must carry exactly that name.
        am.SetFloat(amgMuza.name, b);
    }

    public void WlaczSfx(bool on)
    {
        int a = 0;
        if (on == false)
        {
            a = 1;
        }
        PlayerPrefs.SetInt(sfx, a);

        SfxOn.SetActive(on);
        SfxOff.SetActive(!on);
        int b = 0;
        if (on == false)
        {
            b = -80;
        }
        else b = 0;
        am.SetFloat(amgSfx.name, b);
    }
}
