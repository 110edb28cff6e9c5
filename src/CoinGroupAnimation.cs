using UnityEngine;

/// <summary>
/// Flies copies of a coin, gem or heart prefab under parent from startPos to endPos, one after
/// another, each sounding as it arrives and then going away.
/// </summary>
public class CoinGroupAnimation
{
    private int count;

    public void show_coin(Transform parent, Vector3 startPos, Vector3 endPos, GameObject prefab, bool isCoin)
    {
        fly(parent, startPos, endPos, prefab, isCoin);
    }

    /// <summary>
    /// The time bonus coins burst out around startPos instead (endPos is the same point).
    /// </summary>
    public void show_timebonus(Transform parent, Vector3 startPos, Vector3 endPos, GameObject prefab, bool isCoin)
    {
        fly(parent, startPos, endPos + new Vector3(Mathf.Cos(count), Mathf.Sin(count)) * 60, prefab, isCoin);
    }

    private void fly(Transform parent, Vector3 startPos, Vector3 endPos, GameObject prefab, bool isCoin)
    {
        GameObject sprite = Object.Instantiate(prefab) as GameObject;
        sprite.transform.parent = parent;
        TweenPosition tp = sprite.GetComponent<TweenPosition>();
        tp.from = startPos;
        tp.to = endPos;
        tp.duration = 0.5f;
        tp.delay = count++ % 20 * 0.05f;
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.SetOnFinished(delegate
        {
            Object.Destroy(sprite);
            if (isCoin)
            {
                Instance<UICoinGroup>.instance.playCoinSound();
            }
            else
            {
                Instance<UICoinGroup>.instance.playGemSound();
            }
        });
    }
}
