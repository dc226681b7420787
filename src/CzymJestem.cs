/// <summary>
/// What a skin dresses: the ball or the keeper's shirt.
/// </summary>
public enum CzymJestem
{
    pilka,
    tShirt
}
