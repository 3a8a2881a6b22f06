/// <summary>
/// This enum class store many gameState during the game
/// </summary>
public enum GameState
{
    /// <summary>
    /// GAMEPLAY is zero, so an unset GameState reads as gameplay.
    /// </summary>
    GAMEPLAY,
    GAMEMENU,
    GAMESWITCHWEAPONS,
    GAMEBUY,
    GAMEABOUT,
    GAMESETTING,
    GAMESHOP
}
