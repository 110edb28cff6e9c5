using UnityEngine;

/// <summary>
/// The computer's team: every player is moved by its PlayerAI.
/// </summary>
public class TeamComputer : Team
{
}
