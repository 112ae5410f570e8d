/// <summary>
/// Piece colours; spColor's drop chances index the first six in order.
/// </summary>
public enum ColorBtn
{
    red,
    blue,
    green,
    yellow,
    blackBed,
    crystal,
    black
}
