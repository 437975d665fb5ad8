/// <summary>
/// The languages, by their column in the language table.
/// </summary>
public enum LanguageType
{
    Chinese_S = 0,
    English = 1,
    Portuguese = 2,
    Russian = 3
}
