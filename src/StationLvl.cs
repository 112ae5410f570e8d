/// <summary>
/// Three station states; closed is the first and so the default.
/// </summary>
public enum StationLvl
{
    closed,
    open,
    current
}
