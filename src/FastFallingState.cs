/// <summary>
/// Steps of the run's intro; Minus means no step is pending.
/// </summary>
public enum FastFallingState
{
    Minus = -1,
    Wait,
    AirshipIn,
    AirshipFly,
    AirshipUp,
    MakeRole,
    HaveARest,
    GotoPlay
}
