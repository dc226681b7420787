/*
 * Plays each firework sound in array order, 0.3 seconds of real time apart, through a coroutine
 * started by LadujDzwieki.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fajerwerki : MonoBehaviour {

    public AudioSource[] dzwiek;
	public void LadujDzwieki()
    {
        StartCoroutine(Dzwiek());
    }

    IEnumerator Dzwiek()
    {
        for(int i = 0; i< dzwiek.Length; i++)
        {
            dzwiek[i].Play();
            // A realtime wait keeps the same spacing even when the time scale is 0.
            yield return new WaitForSecondsRealtime(0.3f);
        }
        yield return null;
    }
}
