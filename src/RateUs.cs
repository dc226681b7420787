/*
 * Shows the rate button until a rating is confirmed or the store is opened, which is tracked by
 * storing a fixed marker in PlayerPrefs.
 */
using UnityEngine;

public class RateUs : MonoBehaviour
{
	public GameObject buttonRateUs;
	private const int wartoscKontrolna = 600;
	private const string czyWduszonoButton = "czyWduszonoButton";
	public GameObject[] gwiazdkiOff;
	private int ilePunktow;
	public GameObject panelGwiazdki;
	public GameObject panelDzieki;

	private void Start()
	{
		ilePunktow = 5;
		SprawdzStan();
	}

	public bool SprawdzStan()
    {
		// Only the exact marker hides the button; a missing key reads as 0 and shows it.
		if (PlayerPrefs.GetInt(czyWduszonoButton) == wartoscKontrolna)
		{
			UsunButton();
			return false;
		}
		WlaczButton();

		return true;
	}

	private void WlaczButton()
    {
		buttonRateUs.SetActive(true);
    }

	private void UsunButton()
    {
		buttonRateUs.SetActive(false);
    }

	/// <summary>
	/// Turns on the first ileGwiazdek objects and turns off the rest, so the count must be between
	/// 0 and the array length. Example: 3 with five objects activates indices 0 to 2.
	/// </summary>
	public void UstawGwiazdki(int ileGwiazdek)
	{
		ilePunktow = ileGwiazdek;
		for (int i = 0; i < ilePunktow; i++)
		{
			gwiazdkiOff[i].SetActive(true);
		}
		for (int j = ilePunktow; j < gwiazdkiOff.Length; j++)
		{
			gwiazdkiOff[j].SetActive(false);
		}
	}

	public void Potwierdz()
	{
		panelGwiazdki.SetActive(false);
		PlayerPrefs.SetInt(czyWduszonoButton, wartoscKontrolna);
		PlayerPrefs.SetInt("dalGwiazdek", ilePunktow);
		// Ratings of 4 or 5 also open the store page; lower ratings only save the value and show
		// the thanks panel.
		if (ilePunktow >= 4)
		{
			PrzeniesDoGooglePlay();
		}
		panelDzieki.SetActive(true);
	}

	public void PrzeniesDoGooglePlay()
	{
		PlayerPrefs.SetInt(czyWduszonoButton, wartoscKontrolna);
		UsunButton();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.LanmeLia.GoalSave.X");
	}
}
