/*
 * Base type that the ball states shown here derive from, binding State to Ball.
 */
using UnityEngine;

public class AbstractBallState : State<Ball> {
}
