/*
 * Enums for play direction, disable and enable conditions, and trigger events, with numeric values
 * that line up across enums.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    public enum DisableCondition
    {
        /// <summary>
        /// Values match Direction's -1 and 1, so casting Direction.Reverse gives
        /// DisableAfterReverse and Forward gives DisableAfterForward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1
    }

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse
    }
}
