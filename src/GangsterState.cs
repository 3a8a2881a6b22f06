/// <summary>
/// States of the gangster's finite state machine
/// </summary>
public enum GangsterState
{
    /// <summary>
    /// IDLE has value zero, so an unset GangsterState is IDLE.
    /// </summary>
    IDLE,
    FINDINGPLAYER,
    FINDED,
    FIGHTING
}
