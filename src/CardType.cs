// Value is TeamData.data_type - 1.
public enum CardType
{
    OFFENSE,
    CONTROL,
    BALANCE
}
