/// <summary>
/// The props of a prop scheme, by the same ids as PropType.
/// </summary>
public enum BlockType
{
    氧气 = PropType.PropType_少量痒气,
    氧气Lock = PropType.PropType_锁定痒气,
    狗粮 = PropType.PropType_防护罩,
    增速 = PropType.PropType_钻头,
    钻石 = PropType.PropType_Gem,
    金币 = PropType.PropType_Gold
}
