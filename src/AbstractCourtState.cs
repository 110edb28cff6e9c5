/*
 * Empty state base type whose owner is the Court object.
 */
using UnityEngine;

public class AbstractCourtState : State<Court>
{
}
