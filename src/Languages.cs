/// <summary>
/// Nine languages; English is the first and so the default.
/// </summary>
public enum Languages
{
    English,
    Spanish,
    Portuguese,
    French,
    German,
    Chinese,
    Japanese,
    Italian,
    Russian
}
