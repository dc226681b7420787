/*
 * Spawns the balls shot at the goal. StartGry resets the counters and picks the ball sprite and
 * fire object, then Update fires each time the scheduled time passes. Each shot takes a ball type,
 * a random start point and target along two lines, and a speed that grows with the shot count. A
 * shot may also queue one or two repeats at the short series interval. KoniecGry stops firing and
 * clears the temporary sprite.
 */
using UnityEngine;

public class GeneratorStrzalow : MonoBehaviour {

    public Dzwieki d;
    public Transform strzalLewy, strzalPrawy, bramkaLewa, bramkaPrawa;
    public float CzasDlaSerii;
    [Header("suma musi rownac sie 100")]
    public float[] procentSzansyNaKulkeDanegoTypu, procentSzansyPowtorzenieStrzalu, procentSzansyTrzeciePowtorzenieStrzalu;
    [Header("nr pilek Piersze strzaly na sztywno")]
    public int[] nrPilek;
    [Header("czas miedzy strzalami")]
    public float czasMaxDoStrzalu;
    public float czasMinDoStrzalu, coIleZmniejszacCzas;
    [Header("szybkosc strzalow")]
    public GameObject[] pilka;
    public float[] pilkaSzybkoscMin, pilkaSzybkoscMax, pilkaSzybkoscKrok;
    private float czas;
    private int powtorka;
    private bool graWToku;
    private int ileByloStrzalow;
    private int nrPilkiTmp;
    private float silaStrzaluTmp;
    private Vector3 kierunekTmp, pozTmp;

    private void Start()
    {
        graWToku = false;
        ileByloStrzalow = 0;
        powtorka = 0;
    }

    /// <summary>
    /// Resumes firing without resetting the shot count, repeat state or sprites, so the speed and
    /// delay ramps continue where they stopped.
    /// </summary>
    public void SaveMe()
    {
        czas = Time.time + czasMaxDoStrzalu;
        graWToku = true;
    }

    public PanelSkiny panelS;

    public void StartGry()
    {
        czas = Time.time + czasMaxDoStrzalu;
        graWToku = true;
        ileByloStrzalow = 0;
        powtorka = 0;
        // A sprite set through UstawSpriteTmp takes priority for this game. Otherwise the saved
        // skin index is used, and it must be a valid index into panelS.sb.
        if (spriteTmp == null)
        {
            int i = PlayerPrefs.GetInt("zatwierdzonySkin");
            sprite = panelS.sb[i].ps.PobierzSprite();
            ogien = panelS.sb[i].ps.PobierzOgien();
        }
        else
        {
            sprite = spriteTmp;
            ogien = ogienTmp;
        }
    }

    private Sprite sprite;
    private Sprite spriteTmp;
    GameObject ogien;
    GameObject ogienTmp;
    public void UstawSpriteTmp(Sprite s, GameObject o)
    {
        spriteTmp = s;
        ogienTmp = o;
    }

    public void KoniecGry()
    {
        graWToku = false;
        UstawSpriteTmp(null, null);
    }

    private void Update()
    {
        if (graWToku == true && czas < Time.time)
        {
            WystrzelPilke();
        }
    }

    void WystrzelPilke()
    {
        d.DzwiekKopniecie();
        if (ileByloStrzalow < nrPilek.Length)
        {// pierwszych x strzalow na sztywno
            nrPilkiTmp = nrPilek[ileByloStrzalow];
            // Setting -1 keeps the fixed opening shots in the fresh-shot branch below, because
            // powtorka <= 0 still holds.
            powtorka = -1;
        }
        else
        {
            if (powtorka <= 0)
            {
                // The integer Range excludes its upper bound, so rand is 0 to 100. With 50, 30,
                // 20, values up to 50 give type 0, 51 to 80 give type 1, and the rest give type 2.
                // Only the first two entries are read.
                int rand = Random.Range(0, 101);
                Debug.LogWarning("zrobione na sztywno dla dokladnie 3 kulek !");
                if (procentSzansyNaKulkeDanegoTypu[0] >= rand) nrPilkiTmp = 0;
                else if (procentSzansyNaKulkeDanegoTypu[0] + procentSzansyNaKulkeDanegoTypu[1] >= rand) nrPilkiTmp = 1;
                else nrPilkiTmp = 2;
            }
        }
        // Keeps both fixed and random indexes within the prefab array.
        nrPilkiTmp = Mathf.Clamp(nrPilkiTmp, 0, pilka.Length - 1);

        Vector3 poz = new Vector3(Random.Range(strzalLewy.position.x, strzalPrawy.position.x), strzalLewy.position.y, strzalLewy.position.z);
        Vector3 dir = new Vector3(Random.Range(bramkaLewa.position.x, bramkaPrawa.position.x), bramkaLewa.position.y, bramkaPrawa.position.z);
        // Speed rises by one step per shot and is then clamped. With min 5, step 0.5 and max 10,
        // shot 0 gives 5, shot 5 gives 7.5, and shot 10 onward gives 10.
        float silaStrzalu = Mathf.Clamp(pilkaSzybkoscMin[nrPilkiTmp] + ileByloStrzalow * pilkaSzybkoscKrok[nrPilkiTmp], pilkaSzybkoscMin[nrPilkiTmp], pilkaSzybkoscMax[nrPilkiTmp]);

        GameObject o = Instantiate(pilka[nrPilkiTmp], poz, Quaternion.identity);
        Pilka pi = o.GetComponent<Pilka>();
        pi.PodmienSpriteIogien(sprite, ogien);
        // Fresh shots store their speed, direction and start point. Repeats skip this, keeping the
        // stored values and the same ball type.
        if (powtorka <= 0)
        {
            // The delay shrinks per shot within its limits. With max 2, step 0.05 and min 0.8,
            // shot 0 waits 2, shot 10 waits 1.5, and shot 24 onward waits 0.8.
            czas = Time.time + Mathf.Clamp(czasMaxDoStrzalu - coIleZmniejszacCzas * ileByloStrzalow, czasMinDoStrzalu, czasMaxDoStrzalu);
            int rand = Random.Range(0, 101);

            // Repeat chances use a fresh 0 to 100 draw. With 10 and 5, values up to 10 queue one
            // repeat and 11 to 15 queue two.
            if (procentSzansyPowtorzenieStrzalu[nrPilkiTmp] >= rand)
            {
                powtorka = 1;
                czas = Time.time + CzasDlaSerii;
            }
            else if (procentSzansyPowtorzenieStrzalu[nrPilkiTmp] + procentSzansyTrzeciePowtorzenieStrzalu[nrPilkiTmp] >= rand)
            {
                powtorka = 2;
                czas = Time.time + CzasDlaSerii;
            }
            silaStrzaluTmp = silaStrzalu;
            kierunekTmp = dir - poz;
            pozTmp = poz;
        }
        else
        {
            czas = Time.time + CzasDlaSerii;
            powtorka--;
        }
        // This restores the normal delay after the last repeat and during the fixed opening shots.
        // During the opening shots a repeat chosen above is dropped, because the next fixed shot
        // sets powtorka back to -1.
        if (ileByloStrzalow < nrPilek.Length || powtorka <= 0)
            czas = Time.time + Mathf.Clamp(czasMaxDoStrzalu - coIleZmniejszacCzas * ileByloStrzalow, czasMinDoStrzalu, czasMaxDoStrzalu);
        // Every ball, fresh or repeated, gets the stored speed, direction and start point.
        pi.Strzal(silaStrzaluTmp, kierunekTmp, pozTmp);
        pi.Dzwieki(d);
        ileByloStrzalow++;
    }

    /// <summary>
    /// Resetting only the counter restarts the fixed opening sequence and the speed and delay
    /// ramps.
    /// </summary>
    public void ZerujIleByloStrzalow()
    {
        ileByloStrzalow = 0;
    }

    /// <summary>
    /// Draws in the editor the red range of shot start points and the green range of targets.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(strzalLewy.position, strzalPrawy.position);
        Gizmos.color = Color.green;
        Gizmos.DrawLine(bramkaLewa.position, bramkaPrawa.position);
    }
}
