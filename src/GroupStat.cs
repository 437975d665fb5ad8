/// <summary>
/// State of a block group: it shakes, drops, confirms its landing, then stays stable until it is destroyed.
/// </summary>
public enum GroupStat
{
    notStable,
    shaking,
    droping,
    dropconfirming,
    stable,
    destroying
}
