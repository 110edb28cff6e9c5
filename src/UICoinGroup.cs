/*
 * Keeps the on-screen coin, gem and heart counters in step with Platform and GameData, spends and
 * grants those currencies, and runs the heart refill and bought-period timers. FixedUpdate moves
 * each shown number toward the real value in steps chosen by getSpeed, while refresh snaps all of
 * them at once on Awake, OnEnable and after the buy dialog closes. Update calls updateTime every
 * frame, which adds one heart per 900 seconds up to 10 and writes countdown labels from second
 * counts kept in GameData. The plus buttons either load the shop scene or open the heart purchase
 * dialog, whose Yes and No handlers raise and later restore the camera depth.
 */
using System;
using UnityEngine;

public class UICoinGroup : Instance<UICoinGroup>
{

    public GameObject prefabCoin = null;

    public GameObject prefabGem = null;

    public GameObject prefabHeart = null;

    public UILabel labelCoinCount = null;
    public UILabel labelGemCount = null;
    public UILabel labelHeartCount = null;

    public UISprite spriteCoin = null;
    public UISprite spriteGem = null;
    public UISprite spriteHeart = null;

    /// <summary>
    /// The numbers currently shown in the labels; FixedUpdate walks them toward the real counts so
    /// changes appear to count up or down instead of jumping.
    /// </summary>
    private int preCoinCount = 0;
    private int preGemCount = 0;
    private int preHeartCount = 0;
    public UILabel labelTime=null;
    public UILabel labelLeftMaxTime = null;
    public UIDialog dialog = null;
    public UILabel labelHeartCost = null;

    /// <summary>
    /// Seconds elapsed since a stored start time; updateTime recomputes it in each timer block
    /// before use, so neither block reads the other's value.
    /// </summary>
    private int timeOffest;

    /// <summary>
    /// Spawns the flying sprites for rewardAnimation, costHeartAniamtion and
    /// rewardTimeBonusAniamtion.
    /// </summary>
    private CoinGroupAnimation coinAnimation = new CoinGroupAnimation();

    private void Awake()
    {
        // refresh runs here so the counting values start at the real counts; without it
        // FixedUpdate would count every label up from zero.
        base.Awake();
        refresh();
    }

    private void Start()
    {
        updateTime();
        // The dialog starts hidden; ClickPlusBtn_Physical shows it.
        dialog.gameObject.SetActiveRecursively(false);
    }

    private void FixedUpdate()
    {
        // Each counter steps by getSpeed of the remaining gap, which never exceeds the gap, so the
        // shown value lands exactly on the target. For example, going from 0 to 250 takes steps of
        // 100, 100, then 10 five times.
        if (preCoinCount != Platform.getCoinCount())
        {
            int offset = getSpeed(Mathf.Abs(Platform.getCoinCount() - preCoinCount));
            if (preCoinCount > Platform.getCoinCount())
            {
                preCoinCount -= offset;
            }
            else
            {
                preCoinCount += offset;
            }
            labelCoinCount.text = preCoinCount.ToString();
        }

        if (preGemCount != Platform.getGemCount())
        {
            int offset = getSpeed(Mathf.Abs(Platform.getGemCount() - preGemCount));
            if (preGemCount > Platform.getGemCount())
            {
                preGemCount -= offset;
            }
            else
            {
                preGemCount += offset;
            }
            labelGemCount.text = preGemCount.ToString();
        }

        // While the refill timer runs, updateTime copies the real count into preHeartCount and
        // writes the heart label itself each frame, so the heart label then mostly jumps rather
        // than counting.
        if (preHeartCount != GameData.HeartCount)
        {
         

            int offset = getSpeed(Mathf.Abs(GameData.HeartCount - preHeartCount));
            if (preHeartCount > GameData.HeartCount)
            {
                preHeartCount -= offset;
            }
            else
            {
                preHeartCount += offset;
            }
            labelHeartCount.text = preHeartCount.ToString();
        }


    }

    void Update()
    {
        updateTime();

    }

    private void OnEnable()
    {
        refresh();
    }

    /// <summary>
    /// Returns the step for a gap d of at least 1. In scene 4 the steps are fixed at 10, 3 or 1.
    /// Elsewhere it finds the smallest power of ten not below d and returns the power one lower: d
    /// = 250 gives 100, d = 100 gives 10, d = 10 gives 1. The step is therefore always smaller than
    /// d, or equal to 1.
    /// </summary>
    private int getSpeed(int d)
    {

        if (Application.loadedLevel == 4)
        {

            if (d > 1000)
            {
                return 10;
            }
            else if (d > 100)
            {
                return 3;
            }
            else
            {
                return 1;
            }
        }


        for (int i = 1; i < 20; ++i)
        {
            if (d <= (int)Mathf.Pow(10, i))
            {
                return (int)Mathf.Pow(10, i - 1);
            }
        }
        // Reached only if none of the loop's powers reaches d.
        return 1;
    }

    private void updateTime()
    {
        // TimeLackOfHeart holds the second count at which the current 900-second refill period
        // began; 0 means no refill is pending.
        if (GameData.TimeLackOfHeart > 0)
        {
            // Seconds counted from 1 January 2000 using the day, hour, minute and second; this
            // value is also what cost() stores in TimeLackOfHeart.
            int timeNow = (DateTime.Today - new DateTime(2000, 1, 1)).Days * 24 * 3600 + DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
            timeOffest = Mathf.Abs(timeNow - GameData.TimeLackOfHeart);
            // Whole periods become hearts, and the start moves forward by exactly those periods,
            // keeping the leftover seconds. For example, 2000 seconds elapsed gives 2 hearts and
            // moves the start 1800 seconds, leaving 200 toward the next heart.
            int addHeart = timeOffest / 900;
            if (addHeart >= 1)
            {
                GameData.TimeLackOfHeart += addHeart * 900;
            }
            // Hearts are clamped to 10, and a count already above 10 is also brought back to 10
            // here. Reaching 10 clears TimeLackOfHeart, which stops this block until cost starts
            // it again.
            GameData.HeartCount = GameData.HeartCount + addHeart > 10 ? 10 : GameData.HeartCount + addHeart;
            if (GameData.HeartCount == 10)
            {
                labelHeartCount.text = "MAX";
                labelTime.gameObject.SetActiveRecursively(false);
                GameData.TimeLackOfHeart = 0;
            }
            else
            {
                labelHeartCount.text = GameData.HeartCount.ToString();
                Global.stringBuilder.Remove(0, Global.stringBuilder.Length);
                Global.stringBuilder.Append("More in: ");

                // Remaining time comes from the elapsed seconds. With 200 seconds elapsed, 14 - 3
                // and 59 - 20 give "More in: 11m 39s". From 14 elapsed minutes on, only seconds
                // are shown.
                if ((timeOffest / 60) >= 14)
                {
					Global.stringBuilder.Append(59 - timeOffest % 60);
                    Global.stringBuilder.Append("s");
                    labelTime.text=Global.stringBuilder.ToString();

                }
                else
                {
                    Global.stringBuilder.Append(14 - timeOffest / 60);
                    Global.stringBuilder.Append("m ");
					Global.stringBuilder.Append(59 - timeOffest % 60);
                    Global.stringBuilder.Append("s");
                    labelTime.text = Global.stringBuilder.ToString();
                }
            }
          
            // Matches the counting value to the real count so FixedUpdate does not also animate
            // hearts added here.
            preHeartCount = GameData.HeartCount;
        }

        // TimeOfBuyPhysical is the start second of a bought period, and indexOfBuyPhysical picks
        // its length: 1 for one hour, 2 for six, 3 for twelve. While a period runs, the heart
        // countdown label stays hidden, because this block runs after the refill block.
        if (GameData.TimeOfBuyPhysical > 0)
        {
            labelTime.gameObject.SetActiveRecursively(false);
            int timeNow = (DateTime.Today - new DateTime(2000, 1, 1)).Days * 24 * 3600 + DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
            timeOffest = Mathf.Abs(timeNow - GameData.TimeOfBuyPhysical);
            // Hours are floored. In tier 2, with 2 h 30 m elapsed, the label reads 3h; in the last
            // hour it switches to minutes, so 5 h 20 m elapsed shows 39m.
            int hourOffset = timeOffest / 3600;
            int minuteOffset = timeOffest / 60 % 60;
            if (GameData.indexOfBuyPhysical == 1)
            {

                if (hourOffset >= 1)
                {
                    // When the length is used up, both fields go back to 0, which refresh also
                    // treats as no period and so hides the label.
                    GameData.TimeOfBuyPhysical = 0;
                    GameData.indexOfBuyPhysical = 0;
                    labelLeftMaxTime.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    labelLeftMaxTime.text = (59 - minuteOffset) + "m";
                }
            }
            else if (GameData.indexOfBuyPhysical == 2)
            {
                if (hourOffset >= 6)
                {
                    GameData.TimeOfBuyPhysical = 0;
                    GameData.indexOfBuyPhysical = 0;
                    labelLeftMaxTime.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    Global.stringBuilder.Remove(0, Global.stringBuilder.Length);
                    if (hourOffset >= 5)
                    {
                        Global.stringBuilder.Append(59 - minuteOffset);
                        Global.stringBuilder.Append("m");
                        labelLeftMaxTime.text = Global.stringBuilder.ToString();
                    }
                    else
                    {
                        Global.stringBuilder.Append(5 - hourOffset);
                        Global.stringBuilder.Append("h");
                        labelLeftMaxTime.text = Global.stringBuilder.ToString();
                    }
                }
            }
            else if (GameData.indexOfBuyPhysical == 3)
            {
                if (hourOffset >= 12)
                {
                    GameData.TimeOfBuyPhysical = 0;
                    GameData.indexOfBuyPhysical = 0;
                    labelLeftMaxTime.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    Global.stringBuilder.Remove(0, Global.stringBuilder.Length);
                    if (hourOffset >= 11)
                    {
                        Global.stringBuilder.Append(59 - minuteOffset);
                        Global.stringBuilder.Append("m");

                        labelLeftMaxTime.text = Global.stringBuilder.ToString();
                    }
                    else
                    {
                        Global.stringBuilder.Append(11 - hourOffset);
                        Global.stringBuilder.Append("h");

                        labelLeftMaxTime.text = Global.stringBuilder.ToString();
                    }

                }
            }
         
        }
    }

    /// <summary>
    /// Snaps every label and counting value to the real counts with no animation. It also applies
    /// the full-heart state, shows the bought-period label when either period field is nonzero, and
    /// hides the dialog.
    /// </summary>
    public void refresh()
    {
        labelCoinCount.text = Platform.getCoinCount().ToString();
        labelGemCount.text = Platform.getGemCount().ToString();
        labelHeartCount.text = GameData.HeartCount.ToString();
        preCoinCount = Platform.getCoinCount();
        preGemCount = Platform.getGemCount();
        preHeartCount = GameData.HeartCount;

        if (GameData.HeartCount == 10)
        {
            labelHeartCount.text = "MAX";
            labelTime.gameObject.SetActiveRecursively(false);
            GameData.TimeLackOfHeart = 0;
        }
        
        if (GameData.TimeOfBuyPhysical == 0 && GameData.indexOfBuyPhysical==0)
        {
			labelLeftMaxTime.gameObject.SetActiveRecursively(false);
        }
        else
        {
            if (!labelLeftMaxTime.gameObject.active)
                labelLeftMaxTime.gameObject.SetActiveRecursively(true);
        }
        dialog.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Returns false and changes nothing if the balance is below costCount; otherwise it deducts,
    /// plays a sound and saves. Any CoinType outside the three cases still saves and returns true.
    /// </summary>
    public bool cost(int costCount, CoinType coinType)
    {
        switch (coinType)
        {
            case CoinType.COIN:
                if (Platform.getCoinCount() < costCount)
                {
                    return false;
                }
                Platform.addCoinCount(-costCount);
                Instance<AudioController>.instance.play(AudioType.Sound_costcoin);
                break;
            case CoinType.GEM:
                if (Platform.getGemCount() < costCount)
                {
                    return false;
                }
                Platform.addGemCount(-costCount);
                Instance<AudioController>.instance.play(AudioType.Sound_costgem);
                break;
            case CoinType.HEART:
                if (GameData.HeartCount < costCount)
                {
                    return false;
                }
				// While a bought period is active, the heart count is left unchanged, though the
				// check above still requires enough hearts.
				if (GameData.TimeOfBuyPhysical == 0 && GameData.indexOfBuyPhysical == 0) {
					GameData.HeartCount-= costCount;
				}
                // When spending drops hearts from the full 10 to 9, the refill timer starts from
                // now and its label is shown; a timer already running goes on.
                if (GameData.HeartCount == 9 && GameData.TimeLackOfHeart == 0)
                {
					GameData.TimeLackOfHeart = (DateTime.Today - new DateTime(2000, 1, 1)).Days * 24 * 3600 + DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
                    labelTime.gameObject.SetActiveRecursively(true);
                }
                Instance<AudioController>.instance.play(AudioType.Sound_costgem);
                break;
        }
        GameData.save();
        return true;
    }

    /// <summary>
    /// Adds with no upper limit or sign check, and also counts coins and gems into the achievement
    /// totals. Hearts are not capped here; updateTime only trims them while its refill timer runs.
    /// </summary>
    public void reward(int rewardCount, CoinType coinType)
    {
        switch (coinType)
        {
            case CoinType.COIN:
                Platform.addCoinCount(rewardCount);
                GameData.Achieve_GetCoinCount += rewardCount;
                break;
            case CoinType.GEM:
                Platform.addGemCount(rewardCount);
                GameData.Achieve_GetGemCount += rewardCount;
                break;
            case CoinType.HEART:
                GameData.HeartCount += rewardCount;
                break;
        }

        GameData.save();
    }

    /// <summary>
    /// Each branch briefly reparents the target sprite under parent to read its localPosition in
    /// parent's space, since Unity keeps the world position when parent is set, then puts it back.
    /// Coins get one sprite per 10 up to 20, so 35 gives 3 and anything under 10 gives none. Gems
    /// and hearts get one sprite per unit, up to 15.
    /// </summary>
    public void rewardAnimation(CoinType coinType, Vector2 startPos, int reward, Transform parent)
    {
        switch (coinType)
        {
            case CoinType.COIN:

                Transform target_coin = spriteCoin.transform.parent;
                spriteCoin.transform.parent = parent;
                Vector3 endPos_coin = spriteCoin.transform.localPosition;
                spriteCoin.transform.parent = target_coin;

                int rewardCoinSpriteCount = reward / 10 > 20 ? 20 : reward / 10;
                while (rewardCoinSpriteCount-- > 0)
                {
                    coinAnimation.show_coin(parent, startPos, endPos_coin, prefabCoin, true);
                }
                break;
            case CoinType.GEM:


                Transform target_gem = spriteGem.transform.parent;
                spriteGem.transform.parent = parent;
                Vector3 endPos_gem = spriteGem.transform.localPosition;
                spriteGem.transform.parent = target_gem;

                int rewardGemSpriteCount = reward > 15 ? 15 : reward;
                while (rewardGemSpriteCount-- > 0)
                {
                    coinAnimation.show_coin(parent, startPos, endPos_gem, prefabGem, false);
                }
                break;
            case CoinType.HEART:

                Transform target_heart = spriteHeart.transform.parent;
                spriteHeart.transform.parent = parent;
                Vector3 endPos_heart = spriteHeart.transform.localPosition;
                spriteHeart.transform.parent = target_heart;

                int rewardHeartSpriteCount = reward > 15 ? 15 : reward;
                while (rewardHeartSpriteCount-- > 0)
                {
                    coinAnimation.show_coin(parent, startPos, endPos_heart, prefabHeart, false);
                }
                break;
        }
    }

    /// <summary>
    /// Flies one heart from the heart sprite, read in the space of this object's parent, to a fixed
    /// point whose x is scaled by MyScreen.factor.
    /// </summary>
    public void costHeartAniamtion()
    {
        Transform target_coin = spriteHeart.transform.parent;
        spriteHeart.transform.parent = transform.parent;
        Vector3 startPos_coin = spriteHeart.transform.localPosition;
        Vector3 endPos_coin = new Vector3(310 * MyScreen.factor, -205, 0);
        spriteHeart.transform.parent = target_coin;

        coinAnimation.show_coin(transform.parent, startPos_coin, endPos_coin,
            prefabHeart, false);
    }

    /// <summary>
    /// Uses the coin-count rule of rewardAnimation, with startPos passed as both start and end.
    /// </summary>
    public void rewardTimeBonusAniamtion(Vector2 startPos, int reward, Transform parent)
    {

        int rewardCoinSpriteCount = reward / 10 > 20 ? 20 : reward / 10;

        while (rewardCoinSpriteCount-- > 0)
        {
            coinAnimation.show_timebonus(parent, startPos, startPos, prefabCoin, true);
        }

    }


    /// <summary>
    /// The plus buttons do nothing before the tutorial ends or, in scene 3, while UIChooseClothe
    /// still has startGame pending. The wanted shop tab is a static field set before scene 7 is
    /// loaded.
    /// </summary>
    public void ClickPlusBtn_Coin()
    {

        if (!GameData.IsFinishTutorial)
        {
            return;
        }
        if (Application.loadedLevel == 3 && Instance<UIChooseClothe>.instance.IsInvoking("startGame"))
        {
            return;
        }

        UIShop.willShowShopType = ShopType.COINS;
        SceneController.loadNextScene(7);
    }

    public void ClickPlusBtn_Gem()
    {
        if (!GameData.IsFinishTutorial)
        {
            return;
        }
        if (Application.loadedLevel == 3 && Instance<UIChooseClothe>.instance.IsInvoking("startGame"))
        {
            return;
        }
        UIShop.willShowShopType = ShopType.GEMS;
        SceneController.loadNextScene(7);
    }

    public void ClickPlusBtn_Physical()
    {
        if (!GameData.IsFinishTutorial)
        {
            return;
        }
        if (Application.loadedLevel == 3 && Instance<UIChooseClothe>.instance.IsInvoking("startGame"))
        {
            return;
        }
        if (GameData.HeartCount == 10)
        {
            dialog.show();
            dialog.setTitle("BUY PHYSICAL POINTS");
            dialog.setContent("Your physical point is already full!");
            dialog.showOk();
        }
        else
        {
            dialog.show();
            dialog.showYesNo();
            // The price is 3 gems per missing heart, so 4 missing hearts cost 12; ClickDiaolg_Yes
            // charges the same amount.
            labelHeartCost.text = ((10 - GameData.HeartCount) * 3).ToString();
            if (GameData.HeartCount == 0)
            {
                dialog.setTitle("MORE PHYSICAL POINTS REQUIRED");
                dialog.setContent("You need more Physical. Do you want to recover all your physical points?");
            }
            else
            {
                dialog.setTitle("BUY PHYSICAL POINTS");
                dialog.setContent("Do you want to recover all your physical points?");
            }
        }
        // Raised by 2 while the dialog is up; resumeCamera lowers it again after Yes or No.
        UICamera.mainCamera.depth += 2;
    }

    /// <summary>
    /// Charges gems through cost. The animation count must be taken before HeartCount is set to 10,
    /// or it would be 0. With too few gems it opens the gem tab, in place if already in scene 7.
    /// Either way the dialog closes and resumeCamera runs 0.22 seconds later.
    /// </summary>
    public void ClickDiaolg_Yes()
    {
        if (cost((10 - GameData.HeartCount) * 3, CoinType.GEM))
        {
            rewardAnimation(CoinType.HEART, new Vector2(80, -90), 10 - GameData.HeartCount, dialog.transform.parent);
            GameData.HeartCount = 10;
        }
        else
        {
            if (Application.loadedLevel == 7)
            {
                Instance<UIShop>.instance.show_gem();
            }
            else
            {
                UIShop.willShowShopType = ShopType.GEMS;
                SceneController.loadNextScene(7);
            }

        }
        dialog.close();
        Invoke("resumeCamera", 0.22f);
    }

    public void ClickDiaolg_No()
    {
        dialog.close();
        Invoke("resumeCamera", 0.22f);
    }

    /// <summary>
    /// Undoes the depth change from ClickPlusBtn_Physical and refreshes, so bought hearts show at
    /// once.
    /// </summary>
    private void resumeCamera()
    {
        UICamera.mainCamera.depth -= 2;
        refresh();
    }

    /// <summary>
    /// Reports whether the dialog's GameObject is active.
    /// </summary>
    public bool isDialogShowing()
    {
        return dialog.gameObject.active;
    }

    public void playCoinSound()
    {
        Instance<AudioController>.instance.play(AudioType.Sound_getcoin);
    }

    public void playGemSound()
    {
        Instance<AudioController>.instance.play(AudioType.Sound_getgem);
    }

}
