/*
 * Controls the hint panel's try button for one skin. It dims or restores the button's look and,
 * when a rewarded ad is available, requests one for the remembered skin number.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelPodpowiedz : MonoBehaviour
{
    public Image pilka;
    public Image postep;
    public Text zadanie;
    public GameObject buttonTry;
    public Image imTry;
    public Image imFilm;
    public Text txTry;
    public Reklama r;

    int nr;


    /// <summary>
    /// When tak is true, the button is hidden and its images and text drop to alpha 0.4; when
    /// false, alpha returns to 1.
    /// </summary>
    public void BlokujTry(bool tak, int nrSkina)
    {
        nr = nrSkina;
        buttonTry.SetActive(!tak);
        imTry.color = ZmienKolor(imTry.color, tak);
        imFilm.color = ZmienKolor(imFilm.color, tak);
        txTry.color = ZmienKolor(txTry.color, tak);
    }

    Color ZmienKolor(Color c, bool tak)
    {
        float f = tak ? 0.4f : 1f;
        c.a = f;
        return c;
    }

    public void UzyjTry()
    {
        Debug.Log(nr);
        if (r.CzyJestReklamaZNagrodaDlaSkinButton())
        {
            r.PokazReklameZnagrodaDlaSkinButton(nr);
        }
        // The button is blocked after use whether or not an ad was available.
        BlokujTry(true, nr);
    }
}
