/*
 * Switches between five screens so that exactly one is active, starting with the start screen. The
 * skins panel is refreshed before the start and skins screens are shown, so their contents are
 * current when they appear.
 */
using UnityEngine;

public class PrzelaczEkran : MonoBehaviour
{
	public GameObject ekranStartGry;
	public GameObject ekranGra;
	public GameObject ekranPrzegrana;
	public GameObject ekranSaveMe;
	public GameObject ekranSkiny;
	public GlownyZarzadca gz;
	public PanelSkiny ps;

	private void Start()
	{
		WlaczPanelStartGry();
	}

	public void WlaczPanelGra()
	{
		PrzelaczPanel(ktoryEkranWyswietlic.gra);
	}

	public void WlaczPanelSkiny()
    {
		ps.Aktualizuj();
		PrzelaczPanel(ktoryEkranWyswietlic.skinyPilka);
    }

	public void WlaczPanelStartGry()
	{
		ps.Aktualizuj();
		PrzelaczPanel(ktoryEkranWyswietlic.startGry);
	}

	public void WlaczPanelPrzegrana()
	{
		PrzelaczPanel(ktoryEkranWyswietlic.przegrana);
	}

	public void WlaczPanelSaveMe()
	{
		PrzelaczPanel(ktoryEkranWyswietlic.saveMe);
	}

	/// <summary>
	/// Each screen is compared against the requested one, so one pass shows the target and hides
	/// all the others.
	/// </summary>
	private void PrzelaczPanel(ktoryEkranWyswietlic kew)
	{
		ekranStartGry.SetActive(kew == ktoryEkranWyswietlic.startGry);
		ekranGra.SetActive(kew == ktoryEkranWyswietlic.gra);
		ekranPrzegrana.SetActive(kew == ktoryEkranWyswietlic.przegrana);
		ekranSaveMe.SetActive(kew == ktoryEkranWyswietlic.saveMe);
		ekranSkiny.SetActive(kew == ktoryEkranWyswietlic.skinyPilka);
	}
}
