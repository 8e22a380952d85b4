/// <summary>
/// How a capsule-machine draw is paid for.
/// </summary>
public enum EDrawOption
{
    Consumption,
    TimerFree,
    ExtraReward
}
