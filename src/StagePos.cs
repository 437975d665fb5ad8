/// <summary>
/// Where a fragment goes in a stage: 0 the head, 1 the middle filler, 2 the tail.
/// </summary>
public enum StagePos
{
    Stage_Head = 0,
    Stage_Recruit = 1,
    Stage_Tail = 2
}
