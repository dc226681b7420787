/*
 * Holds the game's audio sources and plays them in rotation. Each sound method plays the current
 * source of its array and advances its own index, wrapping to 0 after the last one.
 */
using UnityEngine;

public class Dzwieki : MonoBehaviour {
    public AudioSource muzyka;
    public AudioSource[] kopniecie;
    public AudioSource[] slupek;
    public AudioSource[] bramkarz;
    private int ko, sl, br;

    private void Start()
    {
        ko = sl = br = 0;
    }

    public void DzwiekSlupek()
    {
        slupek[sl].Play();
        sl++;
        // With three sources the index runs 0, 1, 2, 0. Each array needs at least one source for
        // the Play call above.
        if (sl >= slupek.Length) sl = 0;
    }

    public void DzwiekKopniecie()
    {
        kopniecie[ko].Play();
        ko++;
        if (ko >= kopniecie.Length) ko = 0;
    }

    public void DzwiekBramkarz()
    {
        bramkarz[br].Play();
        br++;
        if (br >= bramkarz.Length) br = 0;
    }

    public void MuzykaOnOff(bool wlaczona)
    {
        // Only the volume changes, so the music source keeps its playback position.
        if (wlaczona) muzyka.volume = 1;
        else muzyka.volume = 0;
    }

}
