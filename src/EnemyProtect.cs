/// <summary>
/// Five protection values; NoneProt is the first and so the default.
/// </summary>
public enum EnemyProtect
{
    NoneProt,
    Rp,
    Bp,
    Gp,
    Yp
}
