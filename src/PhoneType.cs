// How much the phone can draw; MyScreen.phoneType picks one from the screen size.
public enum PhoneType
{
    HIGH,
    MIDDLE,
    LOW,
    iPHONE3GS
}
