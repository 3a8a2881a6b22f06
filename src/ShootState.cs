/// <summary>
/// Shooting stances a character can be in
/// </summary>
public enum ShootState
{
    /// <summary>
    /// NONE is zero, so an unset ShootState starts at NONE.
    /// </summary>
    NONE,
    REFSHOOT,
    CROUCHSHOOT,
    RUNSHOOT,
    WALKSHOOT,
    OVER
}
