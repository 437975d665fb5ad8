/// <summary>
/// Index into Res.res.
/// </summary>
public enum ResEnum
{
}
