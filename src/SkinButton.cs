/*
 * Shows one skin entry: its sprite and unlock progress, plus a question mark and dimmed image
 * while it is locked. A check mark marks the saved ball or shirt choice, and an exclamation mark
 * marks an unlocked skin not yet clicked. Przekaz must supply the panel before Zatwierdz does
 * anything. Picking an unlocked skin saves it; picking a locked one fills the panel's hint view
 * with the task and progress and sets whether a rewarded ad is offered.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinButton : MonoBehaviour
{
	[HideInInspector]
	public ParametrySkina ps;
	public GameObject znakZapytania;
	public Image znakZatwierdzenia;
	public Image skinImage;
	public Image progress;
	public GameObject wykrzyknik;
	private PanelSkiny panelS;
	private int nrSkina;

	public void Przekaz(PanelSkiny pS)
	{
		panelS = pS;
	}

	/// <summary>
	/// Returns true only the first time this index is found fully unlocked, marking it in
	/// PlayerPrefs so later calls return false.
	/// </summary>
	public bool Aktualizuj(int jestemNr)
	{
		nrSkina = jestemNr;
		float postep = ps.Aktualizuj();
		skinImage.sprite = ps.sprite;
		progress.fillAmount = postep;
		progress.enabled = postep != 1f;
		znakZapytania.SetActive(postep != 1f);
		Color color = skinImage.color;
		// Locked skins are drawn at 0.47 alpha, and only progress of exactly 1 counts as unlocked.
		color.a = ((postep == 1f) ? 1f : 0.47f);
		skinImage.color = color;
		if (ps.GetCzymJestem() == CzymJestem.pilka)
		{
			znakZatwierdzenia.enabled = (PlayerPrefs.GetInt("zatwierdzonySkin") == nrSkina);
		}
		if (ps.GetCzymJestem() == CzymJestem.tShirt)
		{
			znakZatwierdzenia.enabled = (PlayerPrefs.GetInt("zatwierdzonyTshirta") == nrSkina);
		}

		bool wlaczWykrzyknik = PlayerPrefs.GetInt("KliknietoMnie" + jestemNr.ToString()) == 0 && postep == 1;
		// These two challenge kinds never show the exclamation mark.
		if(ps.wyzwanie == Wyzwanie.Obróć_Piłkę || ps.wyzwanie == Wyzwanie.defaultTshirt)
        {
			wlaczWykrzyknik = false;
        }
		if (ps.GetCzymJestem() == CzymJestem.pilka)
        {
			panelS.WlaczWykrzyknikPilka(wlaczWykrzyknik);
        }
		if (ps.GetCzymJestem() == CzymJestem.tShirt)
		{
			panelS.WlaczWykrzyknikTshirt(wlaczWykrzyknik);
		}
		wykrzyknik.SetActive(wlaczWykrzyknik);
		panelS.WlaczWykrzyknik(wlaczWykrzyknik);

		if (PlayerPrefs.GetInt("jestemNowy" + jestemNr.ToString()) == 0 && postep == 1f)
		{
			PlayerPrefs.SetInt("jestemNowy" + jestemNr.ToString(), 50);
			return true;
		}
		return false;
	}

	public bool CzyJestemAktywny()
    {
		if (ps.Aktualizuj() == 1f)
		{
			return true;
		}
		return false;
	}

	public void Zatwierdz()
	{
		if (panelS == null)
		{
			return;
		}
		float postep = ps.Aktualizuj();
		if (postep == 1f)
		{

			switch (ps.GetCzymJestem())
			{
				case CzymJestem.pilka:
					PlayerPrefs.SetInt("zatwierdzonySkin", nrSkina);
					break;
				case CzymJestem.tShirt:
                    PlayerPrefs.SetInt("zatwierdzonyTshirta", nrSkina);
					break;
				default:
					break;
			}
			PlayerPrefs.SetInt("KliknietoMnie" + nrSkina.ToString(), 10);
			panelS.Aktualizuj();
		}
		else
		{
			panelS.panelPodpowiedzGO.SetActive(true);
			panelS.panelPodpowiedz.pilka.sprite = ps.sprite;
			panelS.panelPodpowiedz.postep.fillAmount = postep;
			panelS.panelPodpowiedz.zadanie.text = ps.GenerujeTekstPodpowiedzi();
			// This check also clears any pending skin in Reklama and requests a video if none is
			// loaded.
			if(panelS.r.CzyJestReklamaZNagrodaDlaSkinButton())
            {
				panelS.panelPodpowiedz.BlokujTry(false, nrSkina);
			}
			else
            {
				panelS.panelPodpowiedz.BlokujTry(true, nrSkina);
			}
			
		}
	}
}
