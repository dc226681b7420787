/// <summary>
/// The screens that PrzelaczEkran switches between.
/// </summary>
public enum ktoryEkranWyswietlic
{
    startGry,
    gra,
    przegrana,
    saveMe,
    skinyPilka
}
