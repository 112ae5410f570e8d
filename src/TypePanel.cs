/// <summary>
/// Enumerates three panel kinds, numbered 0 to 2 in declaration order.
/// </summary>
public enum TypePanel
{
    Option,
    LangPanel,
    FbPanel
}
