using UnityEngine;

/// <summary>
/// The final whistle: everyone stops, and the game-over screen follows 2 s later (Court.showGameOver).
/// </summary>
public class CourtStateOver : AbstractCourtState
{
    public static CourtStateOver instance;

    private CourtStateOver()
    {
    }

    public static CourtStateOver getInstance()
    {
        if (instance == null)
        {
            instance = new CourtStateOver();
        }
        return instance;
    }

    public override void enter(Court owner)
    {
        base.enter(owner);
        CourtStatePlaying.lockControls(true);
        Instance<AudioController>.instance.play(AudioType.Sound_whistle);
        // The last period's score counts toward the best quarter too (the QUARTERSCORE mission);
        // the clocks stay as they stopped.
        if (owner.quarterScore_Max < owner.teamUser.Score - owner.quarterScore)
        {
            owner.quarterScore_Max = owner.teamUser.Score - owner.quarterScore;
        }
        for (int i = 0; i < 5; i++)
        {
            owner.teamUser.getPlayer(i).AI.do_idle();
            owner.teamComputer.getPlayer(i).AI.do_idle();
        }
        owner.Invoke("showGameOver", 2f);
    }
}
