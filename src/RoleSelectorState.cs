/// <summary>
/// Steps of the role selector; Minus means no step is pending.
/// </summary>
public enum RoleSelectorState
{
    Minus = -1,
    ViewIn,
    ViewOutToFalling,
    LoadSence
}
