/// <summary>
/// The state of the current event round, shared by every script.
/// </summary>
public static class GameStates
{
    public enum CURRENT_STATE
    {
        PREGAME,
        COUNTDOWN,
        RUNNING,
        PAUSED,
        GAME_OVER,
        REPLAY
    }

    public static CURRENT_STATE currentState = CURRENT_STATE.PREGAME;

    public static void SetState(CURRENT_STATE newState)
    {
        currentState = newState;
    }
}
