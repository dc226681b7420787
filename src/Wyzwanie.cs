/// <summary>
/// The challenge that unlocks a skin; ParametrySkina reads its progress from PlayerPrefs.
/// </summary>
public enum Wyzwanie
{
    defaultTshirt,
    defaultPilka,
    playXgames,
    useXsaveMe,
    playXdays,
    scoreXpoints,
    unlockXSkins,
    defendXshots,
    defendXfireballs,
    Obróć_Piłkę
}
