/// <summary>
/// Game state values stored in one byte, from NONE through FINISH.
/// </summary>
public enum GAME_EVENT_TYPE : byte
{
    NONE = 0,
    READY = 1,
    WATING = 2,
    PLAY = 3,
    PAUSE = 4,
    FINISH = 5
}
