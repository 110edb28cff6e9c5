// 0-5 are the leagues in the order of the mode buttons (ButtonID 25-30, 120-125) and of the
// per-league arrays; KNOCK_OUT is the short season's bracket (KnockJ).
public enum GameMode
{
    SHORTSEASON,
    LONGSEASON,
    EASTCUP,
    WESTCUP,
    FINALS,
    WORLDCUP,
    QUICKPLAY,
    LEVELMODE,
    KNOCK_OUT = SHORTSEASON
}
