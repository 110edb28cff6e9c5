/// <summary>
/// Eight widget kinds valued 0 to 7; CHOOSETEAM is 1, unlike WidgetType_Level's 2.
/// </summary>
public enum WidgetType_Mode
{
    MODE,
    CHOOSETEAM,
    SHORTSEASON,
    LONGSEASON,
    EASTCUP,
    WESTCUP,
    FINAL,
    WORLD
}
