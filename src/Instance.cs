using UnityEngine;

/// <summary>
/// Base of the scene singletons: instance is the live component of type T, set in Awake and
/// cleared in OnDestroy (subclasses call base.Awake() and base.OnDestroy()).
/// </summary>
public class Instance<T> : MonoBehaviour where T : Instance<T>
{
    public static T instance;

    public Transform myTransform
    {
        get { return transform; }
    }

    public Animation myAnimation
    {
        get { return animation; }
    }

    protected void Awake()
    {
        instance = (T)this;
    }

    protected void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public Vector3 getPosition()
    {
        return myTransform.position;
    }

    public void setPositon(Vector3 pos)
    {
        myTransform.position = pos;
    }

    public void LookAt(Vector3 target)
    {
        myTransform.LookAt(target);
    }

    /// <summary>
    /// Cross-fades into the clip over fade seconds; a negative fade plays it at once.
    /// </summary>
    public void playAnimation(string name, float speed, float fade)
    {
        myAnimation[name].speed = speed;
        if (fade < 0)
        {
            myAnimation.Play(name);
        }
        else
        {
            myAnimation.CrossFade(name, fade);
        }
    }

    public bool IsPlayingAnimation()
    {
        return myAnimation.isPlaying;
    }

    public bool IsPlayingAnimation(string name)
    {
        return myAnimation.IsPlaying(name);
    }

    public void show()
    {
        gameObject.SetActiveRecursively(true);
    }

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
    }
}
