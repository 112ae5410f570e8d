/// <summary>
/// A board position with its piece's colour, state, HpObs and bomb type.
/// </summary>
public struct MatrixPosBtnSerialized
{
    public int Vight;
    public int Height;
    public ColorBtn _color;
    public StateBtn _state;
    public int HpObs;
    public TypeBomb selectedTypeBomb;
}
