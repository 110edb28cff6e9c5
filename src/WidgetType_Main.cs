/// <summary>
/// Three widget kinds valued 0 to 2, with MAIN as the default zero.
/// </summary>
public enum WidgetType_Main
{
    MAIN,
    PACKAGE,
    ACHIEVEMENT
}
