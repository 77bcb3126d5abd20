using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Skills and reward ads in the Game scene (issue 8): claymore, flame thrower, the clear reward doubled by an ad.
public class SkillTests
{
    // Stage 1 at level 20 with these gems, zombies already walking down.
    static void StartStage(long gems)
    {
        // PlayerGems is kept as a string, so the number is passed as text.
        Play.StartStage(("PlayerLevel", 20), ("PlayerGems", gems.ToString()));
        // After 8 s the zombies are already walking down.
        Play.Do("wait 8");
    }

    // J10: the claymore costs 2 gems, the next one 3; its bullets hit with the level 20 row's damage; its achievement is reported (J34).
    [Fact]
    public void ClaymorePaysGemsAndHitsZombies()
    {
        StartStage(50);

        string screen = Play.Run("tap GameGUIManager.OnSpecialWeapon1ButtonClick", "wait 0.8", "screen");

        // 50 - 2 = 48, and the next claymore costs 3.
        Assert.Contains("m_playerRuby: 48", screen);
        Assert.Contains("ClaymoreSlot/m_cost: 3", screen);
        Assert.Contains("DamageTextController(Clone): 135", screen);
        Assert.Equal("48", PlayerPrefs.GetString("PlayerGems"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerClaymoreCount"));
        Assert.Contains("Social: achievement achievement_claymore progress 1", screen);
    }

    // J11: the flame thrower costs 3 gems, the next one 4; its flame ticks the level 20 row's damage.
    [Fact]
    public void FlameThrowerPaysGemsAndBurnsZombies()
    {
        StartStage(50);

        string screen = Play.Do("tap GameGUIManager.OnSpecialWeapon2ButtonClick", "wait 0.5", "screen");

        // 50 - 3 = 47, and the next flame thrower costs 4.
        Assert.Contains("m_playerRuby: 47", screen);
        Assert.Contains("FlameSlot/m_cost: 4", screen);
        Assert.Contains("DamageTextController(Clone): 28", screen);
        Assert.Equal("47", PlayerPrefs.GetString("PlayerGems"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerFlameCount"));
    }

    // J10/J11 refused: with fewer gems than either cost, neither skill fires nor is paid.
    [Fact]
    public void SkillsAreRefusedWhenGemsAreShort()
    {
        // 1 gem is below both costs, 2 and 3.
        StartStage(1);

        string screen = Play.Do("tap GameGUIManager.OnSpecialWeapon1ButtonClick", "tap GameGUIManager.OnSpecialWeapon2ButtonClick", "wait 0.8", "screen");

        Assert.Contains("m_playerRuby: 1", screen);
        Assert.DoesNotContain("DamageTextController", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerClaymoreCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerFlameCount"));
    }

    // J17: on the clear panel the ad doubles the stage's 1 gem reward, once: the button is disabled after.
    [Fact]
    public void ClearRewardIsDoubledByAnAd()
    {
        StartStage(50);
        // Up to 60 rounds of killing every zombie and waiting 1 s, until the clear panel appears.
        for (int i = 0; i < 60 && Object.FindObjectOfType<StageClearUI>() == null; i++)
        {
            Play.KillEveryZombie();
            Play.Do("wait 1");
        }
        // 50 + 1 + 2 = 53.
        Assert.Contains("m_playerRuby: 53", Play.Do("wait 3", "screen"));    // reward 1 + perfect 2

        string screen = Play.Do("tap Button[m_gemsAdsButton].onClick", "tap Button[m_doubleRightButton].onClick", "wait 2", "screen");

        // The ad adds the 1 gem reward once more: 53 + 1 = 54.
        Assert.Contains("m_playerRuby: 54", screen);
        Assert.Contains("You got 1 gems!", screen);
        Assert.Equal("54", PlayerPrefs.GetString("PlayerGems"));
        Assert.False(GameObject.Find("m_gemsAdsButton").GetComponent<Button>().enabled);
    }
}
