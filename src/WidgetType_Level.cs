/// <summary>
/// Three widget kinds valued 0 to 2; CHOOSETEAM here is 2, not WidgetType_Mode's 1.
/// </summary>
public enum WidgetType_Level
{
    CHOOSELEVEL,
    QUEST,
    CHOOSETEAM
}
