/// <summary>
/// Hit points of a block: each drill takes the character's power off, and at 0 or less the block breaks.
/// </summary>
public enum Hardness
{
    Normal = 1,
    Hard = 4
}
