/*
 * Describes one skin: its sprite, whether it is a ball or a shirt, its unlock challenge with
 * target iks, and an optional fire particle object. Aktualizuj turns the matching saved counter
 * into a completion value from 0 to 1. GenerujeTekstPodpowiedzi builds the matching hint text.
 * Both switches read the same PlayerPrefs keys, so a key changed in one must change in the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParametrySkina : MonoBehaviour
{
    [PreviewSprite]
    public Sprite sprite;
    public CzymJestem jestem;
    public Wyzwanie wyzwanie;
    /// <summary>
    /// Last computed progress; it is returned unchanged when wyzwanie matches no case.
    /// </summary>
    float procentUkonczenia;
    /// <summary>
    /// Target count of the challenge; progress is the saved counter divided by it.
    /// </summary>
    public int iks = 1;
    public GameObject particleOgien;

    /// <summary>
    /// Default skins are always complete. The others divide a saved counter by iks and clamp the
    /// result: with iks 50, 20 games give 0.4 and 80 games give 1.
    /// </summary>
    public float Aktualizuj()
    {
        switch (wyzwanie)
        {
            case Wyzwanie.defaultTshirt:
            case Wyzwanie.defaultPilka:
                procentUkonczenia = 1f;
                break;
            case Wyzwanie.playXgames:
                int ilejuzgrales = PlayerPrefs.GetInt("liczbaGier");
                procentUkonczenia = Mathf.Clamp01((float)ilejuzgrales / iks);
                break;
            case Wyzwanie.useXsaveMe:
                int ileSaveMe = PlayerPrefs.GetInt("saveMe");
                procentUkonczenia = Mathf.Clamp01((float)ileSaveMe / iks);
                break;
            case Wyzwanie.playXdays:
                // The key has a trailing space, matching the key PanelSkiny.IleDniGral writes.
                int juztylerazygrales = PlayerPrefs.GetInt("ktoryDzienPodRzad ");
                procentUkonczenia = Mathf.Clamp01((float)juztylerazygrales / iks);
                break;
            case Wyzwanie.scoreXpoints:
                int ileZdobyles = PlayerPrefs.GetInt("best");
                procentUkonczenia = Mathf.Clamp01((float)ileZdobyles / iks);
                break;
            case Wyzwanie.unlockXSkins:
                int ileOdblokowales = PlayerPrefs.GetInt("odblokowanoSkinow");
                procentUkonczenia = Mathf.Clamp01((float)ileOdblokowales / iks);
                break;
            case Wyzwanie.defendXshots:
                // This key also ends in a space and must be used exactly as written.
                int ileObronil = PlayerPrefs.GetInt("obronXstrzalow ");
                procentUkonczenia = Mathf.Clamp01((float)ileObronil / iks);
                break;
            case Wyzwanie.defendXfireballs:
                int ileObronilFireballi = PlayerPrefs.GetInt("obronXfirebali");
                procentUkonczenia = Mathf.Clamp01((float)ileObronilFireballi / iks);
                break;
        }

        return procentUkonczenia;
    }

    public string GenerujeTekstPodpowiedzi()
    {
        // Stays a single space when no case matches.
        string podpowiedz = " ";

        switch (wyzwanie)
        {
            case Wyzwanie.defaultTshirt:
                podpowiedz = "default tShirt";
                break;
            case Wyzwanie.defaultPilka:
                podpowiedz = "default balls";
                break;
            case Wyzwanie.playXgames:
                // Example for iks 10 after 3 games: Play 10 games, then 3/10 on a second line. The
                // counter is not clamped, so 15/10 can appear.
                podpowiedz = "Play " + iks + " games\n" + PlayerPrefs.GetInt("liczbaGier").ToString() + "/" + iks.ToString();
                break;
            case Wyzwanie.useXsaveMe:
                podpowiedz = "Use " + iks + " save me\n" + PlayerPrefs.GetInt("saveMe").ToString() + "/" + iks.ToString();
                break;
            case Wyzwanie.playXdays:
                podpowiedz = "Play for " + iks + " days\n" + PlayerPrefs.GetInt("ktoryDzienPodRzad ").ToString() + "/" + iks.ToString();
                break;
            case Wyzwanie.scoreXpoints:
                podpowiedz = "Get " + iks + " score\n" + PlayerPrefs.GetInt("best").ToString() + "/" + iks.ToString();
                break;
            case Wyzwanie.unlockXSkins:
                podpowiedz = "Unlock " + iks + " skins\n" + PlayerPrefs.GetInt("odblokowanoSkinow").ToString() + "/" + iks.ToString();
                break;
            case Wyzwanie.defendXshots:
                podpowiedz = "Defend " + iks + " shots\n" + PlayerPrefs.GetInt("obronXstrzalow ").ToString() + "/" + iks.ToString();
                break;
            case Wyzwanie.defendXfireballs:
                podpowiedz = "Defend " + iks + " fireballs\n" + PlayerPrefs.GetInt("obronXfirebali").ToString() + "/" + iks.ToString();
                break;
        }

        return podpowiedz;
    }

    public CzymJestem GetCzymJestem()
    {
        return jestem;
    }

    public Sprite PobierzSprite()
    {
        return sprite;
    }

    public GameObject PobierzOgien()
    {
        return particleOgien;
    }
}
