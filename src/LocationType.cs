/// <summary>
/// Six location kinds; Meadow is the first and so the default.
/// </summary>
public enum LocationType
{
    Meadow,
    Snow,
    Island,
    Desert,
    Cave,
    TrainLocation
}
