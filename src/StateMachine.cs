using UnityEngine;

public class StateMachine<T>
{
    private T owner;
    private State<T> currentState;
    /// <summary>
    /// Seconds of update(dt) since the last changeState.
    /// </summary>
    public float timeInState;

    public StateMachine(T owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// Exits the current state, then enters the new one. It does not skip the current state;
    /// the owners' changeState does.
    /// </summary>
    public void changeState(State<T> state)
    {
        if (currentState != null)
        {
            currentState.exit(owner);
        }
        currentState = state;
        timeInState = 0;
        currentState.enter(owner);
    }

    public bool isInState(State<T> state)
    {
        return currentState == state;
    }

    public void update(float dt)
    {
        timeInState += dt;
        if (currentState != null)
        {
            currentState.update(owner);
        }
    }

    public void fixedUpdate()
    {
        if (currentState != null)
        {
            currentState.fixedUpdate(owner);
        }
    }
}
