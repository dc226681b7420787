/*
 * Runs a countdown ring for a decision. CzasStart logs an analytics event, fills the image and
 * starts the count. Update then drains the fill over czasNaDecyzje seconds and calls
 * gz.StartGry(false) once it reaches empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class CzasNaKlikniecieReward : MonoBehaviour {

    public GlownyZarzadca gz;
    public Image kolko;
    private bool start;
    private float czasNaDecyzje = 5;

    private void Start()
    {
        
    }

    private void Update()
    {
        if (start == true)
        {
            // Unscaled time keeps the ring draining even when Time.timeScale is 0. With 5 seconds
            // at 60 fps, each frame removes about 0.0033.
            kolko.fillAmount = Mathf.Clamp01(kolko.fillAmount - Time.unscaledDeltaTime / czasNaDecyzje);

            // The exact zero test is reachable because Clamp01 pins the fill at 0 instead of
            // letting it go negative.
            if (kolko.fillAmount == 0)
            {
                start = false;
                gz.StartGry(false);
            }
        }
    }

    public void CzasStart()
    {
        string eventName = "SaveMe";
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("Wyswietlenie", 1);
        Analytics.CustomEvent(eventName, eventData);
        kolko.fillAmount = 1;
        start = true;
    }
}
