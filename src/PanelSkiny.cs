/*
 * Builds the skin selection screen at startup and keeps it in step with saved progress. Start
 * clones each ParametrySkina, counts balls and shirts, sizes two grid panels to their row counts
 * and places one button per skin in a three-column grid. Aktualizuj runs after Start and again
 * when the unlock panel closes. It picks default selections on first run, refreshes each button,
 * counts unlocked skins, shows the first newly unlocked skin and saves the count. Update pulses
 * the selected ball and shirt buttons, using the rt array and the indices set by Aktualizuj.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelSkiny : MonoBehaviour
{

    /// <summary>
    /// One button per skin, at the same index as parametrySkina and rt; that index is what
    /// PlayerPrefs stores as a selection.
    /// </summary>
    [HideInInspector]
    public SkinButton[] sb;
    RectTransform[] rt;
    public GameObject wykrzyknikNaGlownym;
    public GameObject wykrzyknikPilki;
    public GameObject wykrzyknikTshirty;
    public Text skinyOdblokowane;
    public RectTransform panelWktorymUkladamyButtony;
    public RectTransform panelWktorymUkladamyButtonyT;
    public RectTransform panelWktorymUkladamyButtonyDopelnienie;
    public RectTransform panelWktorymUkladamyButtonyTDopelnienie;
    public GameObject skin;
    public GameObject panelPodpowiedzGO;
    public PanelPodpowiedz panelPodpowiedz;
    public GameObject panelSkinUnlock;
    public Image pilkaUnlock;
    public ParametrySkina[] parametrySkina;
    public Reklama r;
    /// <summary>
    /// Scale change per second of the pulse; with 0.2, the scale takes 0.5 s to go from 1 to 1.1.
    /// </summary>
    public float szybkoscBujania = 0.2f;
    /// <summary>
    /// Base scale of an instantiated button; the pulse multiplies it and Aktualizuj restores it.
    /// </summary>
    Vector3 rtScale;
    public PrzelaczEkran pe;
    /// <summary>
    /// Indices of the selected ball and shirt buttons that Update pulses.
    /// </summary>
    int nrSkinaDoBujania;
    int nrSkinaDoBujania2;
    float skalaTmp;
    int ileKolumn = 3;
    float skalaMax = 1.1f;
    float skalaMin = 1f;
    bool wDol;
    /// <summary>
    /// This key is set to 100 once default skins have been chosen.
    /// </summary>
    const string pierwszeUruchomienie = "pierwszeUruchomienie";
    /// <summary>
    /// Index of the skin shown on the unlock panel, used when that panel closes.
    /// </summary>
    int nrNowejPilki;
    public GeneratorStrzalow gs;
    public Pilkarzyk pilkarzyk;

    void Start()
    {
        panelPodpowiedzGO.SetActive(false);
         
        sb = new SkinButton[parametrySkina.Length];
        rt = new RectTransform[parametrySkina.Length];
        float kolumnaWielkosc = 1f / ileKolumn;
        // Width of one column in pixels; the height calculation below makes each cell square from
        // it.
        float w = Screen.width * kolumnaWielkosc;
        int iloscPilek = 0;
        int iloscTshirt = 0;

        ParametrySkina[] parametrySkinaKopie = new ParametrySkina[parametrySkina.Length];

        for (int i = 0; i < parametrySkina.Length; i++)
        {
            // Each button gets its own instantiated copy of the skin parameters.
            parametrySkinaKopie[i] = Instantiate(parametrySkina[i]);
        }

        for (int i = 0; i < parametrySkina.Length; i++)
        {

            if (parametrySkinaKopie[i].GetCzymJestem() == CzymJestem.pilka)
            {
                iloscPilek++;
            }

            if (parametrySkinaKopie[i].GetCzymJestem() == CzymJestem.tShirt)
            {
                iloscTshirt++;
            }

        }
        
        // Rows per grid, rounded up: 7 balls in 3 columns need 3 rows.
        int rzedy = Mathf.CeilToInt(iloscPilek / (float)ileKolumn);
        int rzedyT = Mathf.CeilToInt(iloscTshirt / (float)ileKolumn);

        // Panel height as a fraction of screen height, for square cells. On a 1080x1920 screen
        // with 3 rows, w is 360 and h is 360 / 1920 * 3 = 0.5625. The grid then spans y 0.4375 to
        // 1, and the filler panel takes the rest below.
        float h = w / Screen.height * rzedy;
        float hT = w / Screen.height * rzedyT;

        float rzadWielkosc = 1f / rzedy;
        float rzadWielkoscT = 1f / rzedyT;
        // Zero offsets let the anchors alone define each rectangle.
        panelWktorymUkladamyButtony.offsetMin = Vector2.zero;
        panelWktorymUkladamyButtony.offsetMax = Vector2.zero;
        panelWktorymUkladamyButtonyDopelnienie.anchorMin = new Vector2(0, 0);
        panelWktorymUkladamyButtonyDopelnienie.anchorMax = new Vector2(1, 1 - h);

        panelWktorymUkladamyButtony.anchorMin = new Vector2(0, 1 - h);
        panelWktorymUkladamyButtony.anchorMax = new Vector2(1, 1);

        panelWktorymUkladamyButtonyT.offsetMin = Vector2.zero;
        panelWktorymUkladamyButtonyT.offsetMax = Vector2.zero;
        panelWktorymUkladamyButtonyTDopelnienie.anchorMin = new Vector2(0, 0);
        panelWktorymUkladamyButtonyTDopelnienie.anchorMax = new Vector2(1, 1 - hT);

        panelWktorymUkladamyButtonyT.anchorMin = new Vector2(0, 1 - hT);
        panelWktorymUkladamyButtonyT.anchorMax = new Vector2(1, 1);

        int aktualnaKolumna = 0;
        int aktualnyRzad = 0;
        int aktualnaKolumnaT = 0;
        int aktualnyRzadT = 0;

        // Balls and shirts share this loop but keep separate column and row cursors, so each kind
        // fills its own grid in array order.
        for (int i = 0; i < parametrySkina.Length; i++)
        {
            
            GameObject go = Instantiate(skin);
            rt[i] = go.GetComponent<RectTransform>();
            rtScale = rt[i].localScale;

            if (parametrySkinaKopie[i].GetCzymJestem() == CzymJestem.pilka)
            {
                go.transform.SetParent(panelWktorymUkladamyButtony);
            }

            if (parametrySkinaKopie[i].GetCzymJestem() == CzymJestem.tShirt)
            {
                go.transform.SetParent(panelWktorymUkladamyButtonyT);
            }

            sb[i] = go.GetComponent<SkinButton>();
            sb[i].Przekaz(this);
            sb[i].ps = parametrySkinaKopie[i];

            rt[i].offsetMin = Vector2.zero;
            rt[i].offsetMax = Vector2.zero;


            if (parametrySkinaKopie[i].GetCzymJestem() == CzymJestem.pilka)
            {
                // Rows are laid out from the top. With 3 rows, row 0 spans y 2/3 to 1 and row 2
                // spans 0 to 1/3; column 1 spans x 1/3 to 2/3.
                rt[i].anchorMin = new Vector2(kolumnaWielkosc * aktualnaKolumna, (rzedy - aktualnyRzad - 1) * rzadWielkosc);
                rt[i].anchorMax = new Vector2(kolumnaWielkosc * aktualnaKolumna + kolumnaWielkosc, (rzedy - aktualnyRzad - 1) * rzadWielkosc + rzadWielkosc);

                aktualnaKolumna++;

                // Wraps to the next row after every third item of this kind.
                if (aktualnaKolumna == ileKolumn)
                {
                    aktualnaKolumna = 0;
                    aktualnyRzad++;
                }
            }

            if (parametrySkinaKopie[i].GetCzymJestem() == CzymJestem.tShirt)
            {
                rt[i].anchorMin = new Vector2(kolumnaWielkosc * aktualnaKolumnaT, (rzedyT - aktualnyRzadT - 1) * rzadWielkoscT);
                rt[i].anchorMax = new Vector2(kolumnaWielkosc * aktualnaKolumnaT + kolumnaWielkosc, (rzedyT - aktualnyRzadT - 1) * rzadWielkoscT + rzadWielkoscT);

                aktualnaKolumnaT++;

                if (aktualnaKolumnaT == ileKolumn)
                {
                    aktualnaKolumnaT = 0;
                    aktualnyRzadT++;
                }
            }



            // A centered pivot makes the pulse scale each cell around its middle.
            rt[i].pivot = new Vector2(0.5f, 0.5f);
        }

        // Runs last because it needs sb and rt to be filled.
        Aktualizuj();
    }

    public void Aktualizuj()
    {
        
        // The WlaczWykrzyknik methods only switch markers on, so every marker starts hidden on
        // each refresh.
        wykrzyknikNaGlownym.SetActive(false);
        wykrzyknikPilki.SetActive(false);
        wykrzyknikTshirty.SetActive(false);
        panelPodpowiedzGO.SetActive(false);
        // Updates the day counter read by the playXdays challenge before the buttons refresh.
        IleDniGral();
        // Clamped so Update can index rt even when a saved value is out of range; a missing key
        // reads as 0.
        nrSkinaDoBujania = Mathf.Clamp(PlayerPrefs.GetInt("zatwierdzonySkin"), 0, parametrySkina.Length - 1);
        nrSkinaDoBujania2 = Mathf.Clamp(PlayerPrefs.GetInt("zatwierdzonyTshirta"), 0, parametrySkina.Length - 1);
        // On first run, or when both saved selections are 0, the loop selects the skins whose
        // challenge is defaultPilka and defaultTshirt. If several skins match, the last one wins.
        if (PlayerPrefs.GetInt(pierwszeUruchomienie) == 0 ||
            (nrSkinaDoBujania == 0 && nrSkinaDoBujania2 == 0))
        {
            for (int i = 0; i < sb.Length; i++)
            {
                if (sb[i].ps.wyzwanie == Wyzwanie.defaultPilka)
                {
                    nrSkinaDoBujania = i;
                    PlayerPrefs.SetInt("zatwierdzonySkin", i);
                } 

                if (sb[i].ps.wyzwanie == Wyzwanie.defaultTshirt)
                {
                    nrSkinaDoBujania2 = i;
                    PlayerPrefs.SetInt("zatwierdzonyTshirta", i);
                }
                
            }
            PlayerPrefs.SetInt(pierwszeUruchomienie, 100);
        }

        int ileOdblokowanych = 0;
        bool pokazanoUnlock = false;
        
        // With no skins, there is nothing to count or display.
        if (sb.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < sb.Length; i++)
        {

            if (sb[i].CzyJestemAktywny())
            {
                ileOdblokowanych++;
            }

            // The first newly unlocked non-default skin shows the unlock panel. Buttons after it are
            // still counted and rescaled, but not marked seen until the next pass.
            if (!pokazanoUnlock && sb[i].Aktualizuj(i))
            {
                // A default skin reporting true leaves pokazanoUnlock unset, so a later button can
                // still open the panel.
                if (sb[i].ps.wyzwanie != Wyzwanie.defaultPilka && sb[i].ps.wyzwanie != Wyzwanie.defaultTshirt)
                {
                    panelSkinUnlock.SetActive(true);
                    pilkaUnlock.sprite = sb[i].skinImage.sprite;
                    nrNowejPilki = i;
                    pokazanoUnlock = true;
                }
                
            }

            // Returns every button to its base scale, so a previously selected button stops
            // pulsing at its last size.
            rt[i].localScale = rtScale;
        }

        // Shows a two-digit count; for example, 7 unlocked of 24 shows 07/24.
        skinyOdblokowane.text = (ileOdblokowanych.ToString("00") + "/" + sb.Length.ToString());

        // A pulse restarting at 0 is clamped up to skalaMin on the next frame.
        skalaTmp = 0;
        pilkarzyk.ZmienTshirt();
        // This saved count feeds the unlockXSkins challenge in ParametrySkina.Aktualizuj.
        PlayerPrefs.SetInt("odblokowanoSkinow", ileOdblokowanych);
    }

    public void WlaczWykrzyknik(bool tak)
    {
        if (tak)
        {
            wykrzyknikNaGlownym.SetActive(true);
        }
    }

	public void WlaczWykrzyknikPilka(bool tak)
	{
		if (tak)
		{
			wykrzyknikPilki.SetActive(true);
		}
	}

	public void WlaczWykrzyknikTshirt(bool tak)
	{
		if (tak)
		{
			wykrzyknikTshirty.SetActive(true);
		}
	}


	/// <summary>
	/// If the player picks the new skin, it becomes the saved ball or shirt selection according to
	/// its kind, and its KliknietoMnie key is set. Aktualizuj then runs again, so another newly
	/// unlocked skin can be shown in turn.
	/// </summary>
	public void ZamkijPanelUnlock(bool czyWybrane)
    {
        panelSkinUnlock.SetActive(false);
        if (czyWybrane)
        {
            if (sb[nrNowejPilki].ps.GetCzymJestem() == CzymJestem.pilka)
            {
                PlayerPrefs.SetInt("zatwierdzonySkin", nrNowejPilki);
            } else if (sb[nrNowejPilki].ps.GetCzymJestem() == CzymJestem.tShirt)
            {
                PlayerPrefs.SetInt("zatwierdzonyTshirta", nrNowejPilki);
            }
            
            PlayerPrefs.SetInt("KliknietoMnie" + nrNowejPilki.ToString(), 10);
        }

        Aktualizuj();
    }

    /// <summary>
    /// Counts days of play by day of year, not only consecutive days. A stored 0 means unset, since
    /// DayOfYear runs from 1 to 366. Each change of day adds one.
    /// </summary>
    public void IleDniGral()
    {
        DateTime dzisiaj = DateTime.Now;
        int dataNaDzis = dzisiaj.DayOfYear;
        if (PlayerPrefs.GetInt("dataiJuz") == 0)
        {
            PlayerPrefs.SetInt("dataiJuz", dataNaDzis);
        }
        int dataJuzRaz = PlayerPrefs.GetInt("dataiJuz");
        if (dataNaDzis != dataJuzRaz)
        {
            // This key ends in a space, and ParametrySkina reads it with the same spelling.
            int ileDni = PlayerPrefs.GetInt("ktoryDzienPodRzad ");
            ileDni += 1;
            PlayerPrefs.SetInt("ktoryDzienPodRzad ", ileDni);
            PlayerPrefs.SetInt("dataiJuz", dataNaDzis);
        }
    }

    /// <summary>
    /// Passes the chosen skin's sprite to gs for a ball (together with its fire particle object) or
    /// to pilkarzyk for a shirt, then shows the start panel.
    /// </summary>
    public void PrzelaczNaStartGra(int nr)
    {
        Sprite tmp = sb[nr].ps.PobierzSprite();
		if (sb[nr].ps.GetCzymJestem() == CzymJestem.pilka)
		{
			GameObject tmp2 = sb[nr].ps.PobierzOgien();
			gs.UstawSpriteTmp(tmp, tmp2);
		}
		else
        {
			pilkarzyk.UstawSpriteTmp(tmp);
		}

		pe.WlaczPanelStartGry();
    }

    /// <summary>
    /// The pulse moves skalaTmp between skalaMin and skalaMax at szybkoscBujania per second and
    /// reverses at each end. Both selected buttons share the same scale.
    /// </summary>
    void Update()
    {
        if (wDol)
        {
            skalaTmp = Mathf.Clamp(skalaTmp - Time.deltaTime * szybkoscBujania, skalaMin, skalaMax);
            if (skalaTmp <= skalaMin)
            {
                wDol = false;
            }

        }
        else if (!wDol)
        {
            skalaTmp = Mathf.Clamp(skalaTmp + Time.deltaTime * szybkoscBujania, skalaMin, skalaMax);
            if (skalaTmp >= skalaMax)
            {
                wDol = true;
            }
        }

        // Skips scaling when there are no skins.
        if (rt.Length > 0)
        {
            rt[nrSkinaDoBujania].localScale = rtScale * skalaTmp;
            rt[nrSkinaDoBujania2].localScale = rtScale * skalaTmp;
        }
    }
}
