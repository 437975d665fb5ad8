/// <summary>
/// Editor brushes that paint no cell type: Normal clears, Select selects cells.
/// </summary>
public enum BrushType
{
    Normal = 0,
    Select = 99
}
