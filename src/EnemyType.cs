/// <summary>
/// Three enemy kinds; Vrag1 is the first and so the default.
/// </summary>
public enum EnemyType
{
    Vrag1,
    Vrag2,
    Vrag3
}
