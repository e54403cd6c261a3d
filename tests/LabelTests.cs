/*
 * Builds damage and reward labels by hand and steps the engine loop one frame so their start-up
 * runs. It then checks their colour or icon, and that they are destroyed once their lifetime ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LabelTests : TestBase
{
    static csDamageLabel Damage(bool critical)
    {
        var go = new GameObject("DamageLabel");
        var label = go.AddComponent<csDamageLabel>();
        label.mDamageText = go.AddComponent<Text>();
        // Green is set first so the test can tell a normal label, which keeps it, from a critical
        // one, which turns red.
        label.mDamageText.color = Color.green;
        label.mIsCritical = critical;
        return label;
    }

    static csRewardLabel Reward(bool gold, Sprite own)
    {
        var go = new GameObject("RewardLabel");
        var label = go.AddComponent<csRewardLabel>();
        label.mRewardPointText = go.AddComponent<Text>();
        label.mRewardPointType = go.AddComponent<Image>();
        label.mRewardPointType.sprite = own;
        label.mIsGold = gold;
        return label;
    }

    [Fact]
    public void DamageLabelTurnsRedWhenCriticalAndGoesAfterFourTenthsOfASecond()
    {
        csDamageLabel normal = Damage(false), critical = Damage(true);
        EngineLoop.Frame();
        Assert.Equal(Color.green, normal.mDamageText.color);
        Assert.Equal(Color.red, critical.mDamageText.color);
        // 0.38 seconds stops just short of the 0.4-second lifetime; the test relies on the next
        // frame carrying past it, and on a destroyed component comparing equal to null.
        EngineLoop.Run(0.38f);
        Assert.False(normal == null || critical == null);
        EngineLoop.Frame();
        Assert.True(normal == null && critical == null);
    }

    [Fact]
    public void RewardLabelShowsTheGemIconForGemsAndGoesAfterHalfASecond()
    {
        var own = new Sprite { name = "own" };
        csRewardLabel gold = Reward(true, own), gem = Reward(false, own);
        EngineLoop.Frame();
        Assert.Same(own, gold.mRewardPointType.sprite);
        Assert.Equal("p0_gem", gem.mRewardPointType.sprite.name);
        EngineLoop.Run(0.48f);
        Assert.False(gold == null || gem == null);
        EngineLoop.Frame();
        Assert.True(gold == null && gem == null);
    }
}
