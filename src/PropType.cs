/// <summary>
/// Prop ids: the cropID of the prop table and the frame index of the prop's images.
/// </summary>
public enum PropType
{
    PropType_少量痒气 = 0,
    PropType_锁定痒气 = 1,
    PropType_钻头 = 2,
    PropType_Gold = 3,
    PropType_Gem = 4,
    PropType_防护罩 = 5
}
