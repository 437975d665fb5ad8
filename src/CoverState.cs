/// <summary>
/// Steps of the title's intro; Minus means no step is pending.
/// </summary>
public enum CoverState
{
    CoverState_Minus = -1,
    CoverState_Nothing,
    CoverState_StarIn,
    CoverState_StarShake,
    CoverState_TitleIn,
    CoverState_BackgroundVir,
    CoverState_StartIn,
    CoverState_Play,
    CoverState_ExpgameIn,
    CoverState_Out
}
