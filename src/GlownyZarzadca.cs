/*
 * Runs one round of play, from the start screen to the loss screen. It resets the score and UI,
 * starts and stops shots through gs, adds points and saves the best score. On a loss it slows time
 * and opens either the save-me panel or the loss panel. A round normally goes StartGry, then
 * Gra(false), then DodajPunkt as points arrive, then Przegrana. The flags smierc, ekranSaveMe and
 * ekranPrzegranejOn carry the loss state into Update, which opens the panel after a real-time
 * delay and also ends the score pulse animation.
 */
using Assets.Scripts;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GlownyZarzadca : MonoBehaviour
{
    public GeneratorStrzalow gs;
    public Pilkarzyk p;
    public Text punkty;
    public Text punkty2;
	public Text punktySaveMe;
	public Text punktyBest;
	public Text punktyBestSaveMe;
	public Text punktyBestStart;
	public ZnikajaceTexty znikajacyTextPlusPunkty;
    public Animator animkaPunkty;
    bool juzZrobionoAnimFalse;
    float zrobAnimFalse;
    /// <summary>
    /// Real seconds between a loss and its panel appearing. It is measured on unscaled time because
    /// Przegrana slows the clock.
    /// </summary>
    float oIleOpioznicEkranPrzegranej = 0.5f;
    float zaIleWlaczycEkranPrzegranej;
    bool ekranPrzegranejOn;
	bool ekranSaveMe;
	int punkt;
	[Range(0.1f, 100)]
	public float doIluProcentSpowolnicCzasPoPrzegranej = 5;
	public GameObject tutorial;
	public Reklama r;
	bool smierc;
	/// <summary>
	/// Best score as read when Gra(false) started the round. A best saved mid-round by Przegrana
	/// does not move this target after a save-me continue.
	/// </summary>
	int rekord;
	public GameObject rekordUI;
	public GameObject confetti;
	/// <summary>
	/// Keeps the record banner to one showing per round; only PrzelaczNaPanelGra clears it.
	/// </summary>
	bool tylkoRazRekord;
	IEnumerator c;
	/// <summary>
	/// Normal time scale; Przegrana also compares against it to tell whether time is already
	/// slowed.
	/// </summary>
	float czas100Porcent = 1f;
	/// <summary>
	/// Once Gra(true) sets this, later losses go straight to the loss panel until StartGry clears
	/// it.
	/// </summary>
	bool czyWykorzystanoSzanseNaSaveMe;
	public CzasNaKlikniecieReward cnkr;
	public OpcjeOnOff ooo;
	public Fajerwerki f;
	public AudioSource przegrana;
	public AudioSource tutorialJedenGwizdek;
	public ZmienGradient zg;
	public Liderbord lb;
	public PrzelaczEkran pe;
	/// <summary>
	/// Play Games sign-in is tried only on the first loss of the session that has points.
	/// </summary>
	bool bylStartLB;

    void Start()
    {
		StartGry(true);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		smierc = false;

	}

	/// <summary>
	/// When odrazu is true (from Start), the start panel shows at once. When it is false, the
	/// result of r.NastepnyFullScreen decides whether the panel is delayed.
	/// </summary>
	public void StartGry(bool odrazu)
	{
		lb.OdswierzLeaderborda(PlayerPrefs.GetInt("best"));
		zg.ZmienKolor();
		WyswietlBest();
		// Restores normal speed, since this may follow a loss slowed by Przegrana.
		Time.timeScale = czas100Porcent;
		if (odrazu) { 
			r.NastepnyFullScreen();
			PrzelaczNaPanelGra();
		}
		else
		{
			// A true result delays the start panel by 0.25 real seconds; WaitForSecondsRealtime
			// ignores the reduced time scale.
			if (r.NastepnyFullScreen())
			{
				StartCoroutine(WlaczEkran());
			}
			else
			{
				PrzelaczNaPanelGra();
			}	
		}

		czyWykorzystanoSzanseNaSaveMe = false;
	}

	IEnumerator WlaczEkran()
	{
		yield return new WaitForSecondsRealtime(0.25f);
		PrzelaczNaPanelGra();
	}

	/// <summary>
	/// Resets to the start panel: hides the record effects, zeroes the score, shows the tutorial
	/// and cancels any pending loss panel. smierc is cleared before ZmienTekstPunkty, which does
	/// nothing while it is set.
	/// </summary>
	void PrzelaczNaPanelGra()
	{
		rekordUI.SetActive(false); 
		confetti.SetActive(false); 
		smierc = false; 
		p.UstawNaZero();
		pe.WlaczPanelStartGry();
		p.Smierc();
		gs.KoniecGry();
		punkt = 0;
		ZmienTekstPunkty();
		if (animkaPunkty != null && animkaPunkty.isActiveAndEnabled)
		{
			animkaPunkty.SetBool("Plus", false); 
		}
		tutorial.SetActive(true);
		ekranSaveMe = ekranPrzegranejOn = false;
		tylkoRazRekord = false;
	}

    public void Gra(bool bezStratyPunktow)
    {
		ooo.ZacznijGre();
		// True continues the current round after save-me and keeps the points. False starts a new
		// round: it counts the round in liczbaGier, which skin challenges and the rate prompt
		// read, and reloads the best score.
		if (bezStratyPunktow)
        {
            gs.SaveMe();
            czyWykorzystanoSzanseNaSaveMe = true;
            p.UstawNaZero();
        } else
        {
            int ile = PlayerPrefs.GetInt("liczbaGier");
            ile += 1;
            PlayerPrefs.SetInt("liczbaGier", ile);
            gs.StartGry();

            rekord = PlayerPrefs.GetInt("best");

        }
        smierc = false;
        Time.timeScale = czas100Porcent;
        znikajacyTextPlusPunkty.Zgas();
        pe.WlaczPanelGra();        
        p.GraWtoku();

		ekranSaveMe = ekranPrzegranejOn = false;
    }

	

	public void Przegrana()
    {
		// A loss with no points only resets the shot count and plays the tutorial whistle; there
		// is no slowdown, save or loss screen.
		if (punkt <= 0)
		{
			gs.ZerujIleByloStrzalow();
			tutorialJedenGwizdek.Play();
		}
        else
		{
			if (!bylStartLB)
			{
				lb.PierwszyStartWGrze();
				bylStartLB = true;
					
			}

			przegrana.Play(); 
			int b = PlayerPrefs.GetInt("best");
			// The best score is stored first so that WyswietlBest below already shows it.
			if (punkt > b)
			{
				PlayerPrefs.SetInt("best", punkt); b = punkt;
			}
			if (!czyWykorzystanoSzanseNaSaveMe)
			{
				if (r != null && r.CzyJestReklamaZnagroda())
				{
					// The countdown starts only at full speed, not when a loss has already slowed
					// time.
					if (Time.timeScale == czas100Porcent)
					{
						cnkr.CzasStart();
					}
					ekranSaveMe = true;
				}
				else
				{
					ekranPrzegranejOn = true;
				}
			}
			else
			{ 
				ekranPrzegranejOn = true;
			}

			Time.timeScale = doIluProcentSpowolnicCzasPoPrzegranej / 100f;
			znikajacyTextPlusPunkty.Zgas();
			if (p.GetWibra())
			{
				Handheld.Vibrate();
			}
			gs.KoniecGry();
			p.Smierc();
			if (animkaPunkty != null && animkaPunkty.isActiveAndEnabled)
			{
				animkaPunkty.SetBool("Plus", false); 
			}

			WyswietlBest();
			// Copies the final score to the three score texts, including the save-me panel's,
			// without starting the pulse animation.
			punkty.text = punktySaveMe.text = punkty2.text = punkt.ToString();

			// Example: a loss at unscaled time 40.0 opens the panel once Update sees unscaledTime
			// past 40.5, while scaled time has moved only about 0.025 s.
			zaIleWlaczycEkranPrzegranej = Time.unscaledTime + oIleOpioznicEkranPrzegranej;
			
			// From here DodajPunkt and ZmienTekstPunkty ignore calls until Gra or
			// PrzelaczNaPanelGra clears the flag.
			smierc = true;
		}
	}

	private void WyswietlBest()
	{ 
		punktyBest.text = punktyBestSaveMe.text = punktyBestStart.text = "BEST: " + PlayerPrefs.GetInt("best").ToString(); 
	}

	/// <summary>
	/// Opens the loss panel at once, without the delay that Update applies.
	/// </summary>
	public void EkranPrzegranej()
	{
		pe.WlaczPanelPrzegrana();
	}

	public void DodajPunkt(int ilePunktowDodac, Vector3 poz)
	{
		if (smierc) return;
		tutorial.SetActive(false); 
		znikajacyTextPlusPunkty.Rozblysk(poz, "+" + ilePunktowDodac.ToString());
		punkt += ilePunktowDodac;
		ZmienTekstPunkty();
			
		// Example: with rekord 12, the banner and confetti appear on reaching 13 and not again
		// this round.
		if (!tylkoRazRekord && punkt > rekord)
		{
			tylkoRazRekord = true;
			rekordUI.SetActive(true);
			confetti.SetActive(true);
			f.LadujDzwieki();
		}
	}
	private void ZmienTekstPunkty()
	{
        if (smierc) return;
		punkty.text = punktySaveMe.text = punkty2.text = punkt.ToString();

		if (animkaPunkty != null && animkaPunkty.isActiveAndEnabled)
		{
			animkaPunkty.SetBool("Plus", true); 
		}
		// Time.time is scaled, so this 0.15 s pulse lasts longer in real time while the clock is
		// slowed.
		zrobAnimFalse = Time.time + 0.15f;
		juzZrobionoAnimFalse = false;
	}

	void Update()
    {
		if (Input.GetKey("escape"))
		{
			Application.Quit();
		}

		// Przegrana sets only one of the two flags per loss. Both are cleared once a panel opens,
		// so it opens only once.
		if (ekranPrzegranejOn || ekranSaveMe)
		{
			if (zaIleWlaczycEkranPrzegranej < Time.unscaledTime)
			{
				if (ekranPrzegranejOn) { pe.WlaczPanelPrzegrana(); }
				if (ekranSaveMe) { pe.WlaczPanelSaveMe(); }
				ekranSaveMe = ekranPrzegranejOn = false;
				
			}
		}

		// Ends the score pulse 0.15 scaled seconds after the last change. The flag makes this
		// happen once per change.
		if (!juzZrobionoAnimFalse)
        {
            if (zrobAnimFalse < Time.time)
            { 
                juzZrobionoAnimFalse = true;
				if (animkaPunkty != null && animkaPunkty.isActiveAndEnabled)
				{
					animkaPunkty.SetBool("Plus", false); 
				}
			}
        }
    }
}
