/*
 * Erases every saved PlayerPrefs value, including best score, counters and skin choices.
 */
using UnityEngine;

public class KasujPlayerPrefsy : MonoBehaviour
{
    public void KasujWszystko()
    {
        PlayerPrefs.DeleteAll();
    }
}
