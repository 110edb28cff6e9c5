using UnityEngine;

/// <summary>
/// One state of a StateMachine; the owner is passed to every call.
/// </summary>
public class State<T>
{
    public virtual void enter(T owner)
    {
    }

    public virtual void exit(T owner)
    {
    }

    public virtual void update(T owner)
    {
    }

    public virtual void fixedUpdate(T owner)
    {
    }
}
