/// <summary>
/// The order fixes the underlying values: RUSSIAN is 0, ENGLISH 1.
/// </summary>
public enum Language
{
    RUSSIAN,
    ENGLISH
}
