/// <summary>
/// TutorialController ranks steps by its own order array, where Game_Steal precedes Game_LayUp,
/// unlike these values.
/// </summary>
public enum TutorialType
{
    Main_Welcome,
    Game_JumpBall,
    Game_Move,
    Game_Pass,
    Game_Shoot,
    Game_LayUp,
    Game_Steal,
    Game_RealGame,
    Main_GetCard,
    Main_League
}
