/// <summary>
/// Board cell: pieces sit on odd Vight and Height, walls where one is even.
/// </summary>
public struct MatrixPosBtn
{
    public int Vight;
    public int Height;
}
