/// <summary>
/// Piece states; chain and bomb rules check normal and colorBomb.
/// </summary>
public enum StateBtn
{
    normal,
    Empty,
    EmptyCh,
    colorBomb,
    freez,
    obstracleM,
    obstracleMSoft,
    obstracleH,
    obstracleHSoft,
    obstracleV,
    obstracleVSoft
}
