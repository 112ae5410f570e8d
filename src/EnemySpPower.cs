/// <summary>
/// Enemy powers run by RageEnemy; pow5 sets off nothing there.
/// </summary>
public enum EnemySpPower
{
    pow1,
    pow2,
    pow3,
    pow4,
    pow5
}
