/// <summary>
/// Enumerates four bomb kinds, numbered 0 to 3 in declaration order.
/// </summary>
public enum TypeBomb
{
    RombBomb,
    HorizontalBomb,
    VerticalBomb,
    ColorCubeBomb
}
