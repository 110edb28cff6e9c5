using UnityEngine;

/// <summary>
/// Shared base type for every player action state handled by the Player state machine.
/// </summary>
public class AbstractPlayerStateBehavior : State<Player> {
}
