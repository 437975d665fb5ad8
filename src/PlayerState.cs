/// <summary>
/// States of PlayerLogic.nextState.
/// </summary>
public class PlayerState
{
    /// <summary>Flattened by a falling block.</summary>
    public const int HitTimer = 7;
}
