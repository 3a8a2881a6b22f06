/// <summary>
/// States of the gangster's finite state machine
/// </summary>
public enum GangsterState
{
    /// <summary>
    /// WAITING has value zero, so an unset GangsterState is WAITING.
    /// </summary>
    WAITING,
    FINDINGPLAYER,
    FINDED,
    FIGHTING
}
