/// <summary>
/// The three currencies a reward can pay out: coins, gems and hearts.
/// </summary>
public enum CoinType
{
    COIN,
    GEM,
    HEART
}
