using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// Playing a stage (issue 7: J7-J9, J12-J14): started from the title past the tutorials, as the host joins the Game scene.
public class PlayTests
{
    /// <summary>
    /// Down and up at the same point: the touch aims and the release fires.
    /// </summary>
    static void Shoot(int x, int y) => Play.Do($"touch down {x} {y}", $"touch up {x} {y}");

    // The floating texts (damage, bounce) seen while the game runs, a screen every 0.05 s.
    static string Watch(float seconds)
    {
        var seen = new StringBuilder();
        // The steps are summed in float, so the count can come out one more than seconds / 0.05.
        for (float t = 0f; t < seconds; t += 0.05f)
            foreach (string line in Play.Do("wait 0.05", "screen").Split('\n'))
                if (line.Contains("GameTextUI/"))
                    seen.AppendLine(line.Trim());
        return seen.ToString();
    }

    static ZombieController Find<T>() where T : ZombieDieBase
    {
        // Up to 40 waits of 0.5 s, about 20 s of game time. Returns null if no such zombie
        // appears.
        for (int i = 0; i < 40; i++)
        {
            // Zombies are matched by their die component's type, not by name.
            ZombieController found = Play.Zombies.FirstOrDefault(z => z.GetZombieComponent<ZombieDieBase>() is T);
            if (found != null)
                return found;
            Play.Do("wait 0.5");
        }
        return null;
    }

    // J7: the stage's wave row starts it (WAVE n, its hp); zombies come down their columns.
    [Fact]
    public void StageStartsFromItsWaveAndZombiesWalkDownTheirColumns()
    {
        Play.StartStage(("PlayerCurrentClearStage", 1));

        // With stage 1 cleared the game plays stage 2, so the wave text reads WAVE 2.
        Assert.Contains("m_waveTxt: WAVE 2", Play.Do("wait 6", "screen"));
        ZombieController[] zombies = Play.Zombies;
        Assert.Contains(zombies, z => z.maxHp == 50);     // wave 2: standard_hp 50 on its first line
        Dictionary<ZombieController, Vector3> before = zombies.ToDictionary(z => z, z => z.transform.position);
        Play.Do("wait 1");
        Assert.All(zombies, z =>
        {
            // Columns are centred at 24 + 48k: x 24 gives 0, x 72 gives 0, x 48 gives 24.
            Assert.Equal(0f, (z.transform.position.x - 24f) % 48f);
            Assert.Equal(before[z].x, z.transform.position.x);
            Assert.True(z.transform.position.y < before[z].y);
        });
    }

    // J8: a touch aims and its release fires the rifle's volley (six bullets, 25 damage each) at the zombies.
    [Fact]
    public void TouchFiresAVolleyOfTheEquippedGun()
    {
        Play.StartStage();
        Play.Do("wait 7");

        Shoot(312, 1000);
        string seen = Watch(1f);

        Assert.Contains("DamageTextController(Clone): 25", seen);
        Assert.NotEqual(360f, Object.FindObjectOfType<PlayerController>().transform.position.x);   // moved after the volley
        Assert.DoesNotContain("m_playerCurExp: 0", Play.Do("screen"));

        // a drag down into the bottom UI lets go of the aim in its own frame: the prediction line ends nowhere
        Play.Do("wait 2", "touch down 312 1000", "touch drag 312 100", "wait 0.017");
        Assert.Equal(-1000f, Object.FindObjectOfType<PredictionLineController>().m_predictionLineMain.m_endPoint.transform.position.x);
    }

    // J9: the right slot switches to the machine gun, whose bullets do 12.
    [Fact]
    public void WeaponSlotSwitchesTheGun()
    {
        Play.StartStage();
        Play.Do("wait 7", "tap GameGUIManager.OnRightWeaponSlot");

        Shoot(312, 1000);
        string seen = Watch(1f);

        Assert.Contains("DamageTextController(Clone): 12", seen);
        Assert.DoesNotContain(": 25", seen);
    }

    // Damage = damage + increase_damage * (level - 1); a full set of one set_index multiplies it by buff_percent (buff 1).
    [Fact]
    public void DamageGrowsWithTheUpgradeLevelAndTheDamageSetBuff()
    {
        // Railgun index 2 and minigun index 2, both at level 1, fill the other slots with set 1
        // weapons. The rifle is at level 3.
        Play.StartStage(("1_1_upgrade_level", 3), ("PlayerHeavyIndex", 2), ("2_2_upgrade_level", 1), ("PlayerMachineIndex", 2), ("3_2_upgrade_level", 1));
        Play.Do("wait 7");
        Shoot(312, 1000);
        Assert.Contains(": 31", Watch(1f));    // rifle 25 + 3 * 2

        // the armory's selection marks each slot's set: rifle, railgun and minigun are all set 1
        for (int type = 1; type <= 3; type++)
            WeaponManager.instance.SetWeaponBuffInfo(type, WeaponManager.instance.GetWeaponProperties(type, PlayerManager.instance.GetPlayerWeaponIndex(type)).m_setIndex);
        Play.Do("wait 2", "tap GameGUIManager.OnLeftWeaponSlot");
        Shoot(312, 1000);
        // 31 * 1.2 = 37.2, rounded up to 38.
        Assert.Contains(": 38", Watch(1f));    // ceil(31 * 1.2)
    }

    // Ammo type 2 (sniper rifle) ends at the wall it meets; ammo type 3 (grenade launcher: bounce 2, split 5, 120)
    // bounces off the walls counting down, then splits into five of ceil(120 / 5).
    [Fact]
    public void PierceStopAmmoEndsAtItsHitAndBouncingAmmoSplits()
    {
        Play.StartStage(("PlayerRifleIndex", 3), ("1_3_upgrade_level", 1), ("PlayerHeavyIndex", 3), ("2_3_upgrade_level", 1));
        Play.Do("wait 7");
        Shoot(0, 400);
        Play.Do("wait 0.25");
        // At 0.25 s the first bullet has already ended at the wall, and the volley's next one is
        // not yet fired.
        Assert.Empty(Object.FindObjectsOfType<BulletController>());    // the first is gone at the wall, the next not yet out

        Play.Do("wait 3", "tap GameGUIManager.OnMiddleWeaponSlot");
        Shoot(0, 400);
        string seen = Watch(1.7f);

        // IndexOf gives -1 when a text never showed. Requiring two >= 0 and a strict order makes
        // one and zero present too.
        int two = seen.IndexOf("BounceTextController(Clone): 2"), one = seen.IndexOf("BounceTextController(Clone): 1"), zero = seen.IndexOf("BounceTextController(Clone): 0");
        Assert.True(two >= 0 && two < one && one < zero);
        // 120 split five ways: ceil(120 / 5) = 24. No ": 120" means the unsplit grenade never hit.
        Assert.Contains("DamageTextController(Clone): 24", seen);
        Assert.DoesNotContain(": 120", seen);
    }

    // J12: a kill counts at once; its currency is credited when the flying effect reaches the pocket.
    [Fact]
    public void KillCountsAndItsCurrencyArrivesWithTheEffect()
    {
        Play.StartStage();
        Play.Do("wait 7");
        Shoot(312, 1000);
        // Polls up to 40 * 0.05 = 2 s of game time for the first kill.
        for (int i = 0; i < 40 && PlayerPrefs.GetInt("PlayerKillZombieCount") == 0; i++)
            Play.Do("wait 0.05");

        Assert.True(PlayerPrefs.GetInt("PlayerKillZombieCount") > 0);
        // Still the starting 300 at the kill, since the currency arrives only with the effect.
        Assert.Equal("300", PlayerPrefs.GetString("PlayerCurrency"));
        Play.Do("wait 2");
        long currency = long.Parse(PlayerPrefs.GetString("PlayerCurrency"));
        Assert.True(currency > 300);
        Assert.Contains("m_playerCurrency: " + currency, Play.Do("screen"));
    }

    // J12: a bomb zombie (every third stage) blows up the zombies next to it; each counts as a kill. Its idle effect's
    // timer, started again, runs from then; the effect played out, the bomb still blows up.
    [Fact]
    public void BombZombieBlowsUpItsNeighbours()
    {
        Play.StartStage(("PlayerCurrentClearStage", 2));
        ZombieController bomb = Find<ZombieDieBomb>();
        SeldevelBombIdleFX idle = bomb.GetComponentInChildren<SeldevelBombIdleFX>();
        // The second call restarts the timer, so at 0.2 s the effect is still active and by 1.6 s
        // it is gone.
        ObjectPoolManager.Destroy(idle, 0.1f);
        ObjectPoolManager.Destroy(idle, 1.5f);
        Play.Do("wait 0.2");
        Assert.True(idle.ActiveSelf);
        Play.Do("wait 1.4");
        Assert.False(idle.ActiveSelf);
        Vector3 at = bomb.transform.position;
        // The same 100-unit radius as the check after the blast.
        int neighbours = Play.Zombies.Count(z => z != bomb && Vector2.Distance(z.transform.position, at) < 100f);
        Assert.True(neighbours > 0);

        // Damage equal to maxHp kills it exactly.
        bomb.takableDamage.TakeDamage(bomb.maxHp);
        Play.Do("wait 0.1");

        Assert.DoesNotContain(Play.Zombies, z => Vector2.Distance(z.transform.position, at) < 100f);
        // Holds only while no zombie was killed before the bomb, since the count starts at zero.
        Assert.Equal(1 + neighbours, PlayerPrefs.GetInt("PlayerKillZombieCount"));
    }

    // J12: after three clears in a row a gift zombie comes; killing it brings its currency (100) and a gem.
    [Fact]
    public void GiftZombieBringsCurrencyAndAGem()
    {
        Play.StartStage();
        // Three calls stand in for three successive clears.
        for (int i = 0; i < 3; i++)
            StageSystemManager.IncreaseCountingSuccessiveClearStage();
        ZombieController gift = Find<ZombieDieGift>();

        gift.takableDamage.TakeDamage(gift.maxHp);
        // Still 10 right after the kill; the gem arrives with its effect.
        Assert.Equal("10", PlayerPrefs.GetString("PlayerGems"));
        string screen = Play.Do("wait 2", "screen");

        Assert.Equal("11", PlayerPrefs.GetString("PlayerGems"));
        // The starting 300 plus the gift's 100.
        Assert.Equal("400", PlayerPrefs.GetString("PlayerCurrency"));
        Assert.Contains("m_playerRuby: 11", screen);
    }

    // J13: zombies reaching the life line blow up on the player, costing HP (10 each), until the player dies at 0.
    [Fact]
    public void ZombiesReachingThePlayerCostHpUntilDeath()
    {
        Play.StartStage();
        // By 28 s some zombies have reached the player. The pattern allows 10 to 90 HP, hit but
        // still alive.
        Play.Do("wait 28");
        string hit = Play.Do("screen");
        Assert.Matches(@"m_playerCurHp: [1-9]0\b", hit);

        string lost = Play.Do("wait 8", "screen");
        Assert.Contains("m_playerCurHp: 0", lost);
        Assert.Contains("panel GameGUIManager/LosePanel", lost);
    }

    // J14: experience reaching req_exp levels up: the panel pauses the game, shows the new level and hp; hiding it
    // resumes and its gems arrive.
    [Fact]
    public void ExperienceLevelsUpWithThePanel()
    {
        Play.StartStage();
        Play.Do("wait 7");
        ZombieController zombie = Play.Zombies.First();

        GameGUIManager.instance.GainExperience(10);
        float y = zombie.transform.position.y;
        string panel = Play.Do("wait 1", "screen");
        Assert.Contains("LevelUpPanel/m_level: level 2", panel);
        Assert.Contains("m_playerCurHp: 110", panel);
        Assert.Contains("m_playerCurrency: 300", panel);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
        // The zombie has not moved, so the panel has paused the game.
        Assert.Equal(y, zombie.transform.position.y);

        string resumed = Play.Do("tap GameGUIManager.HideLevelUpPanel", "wait 3", "screen");
        Assert.DoesNotContain("panel GameGUIManager/LevelUpPanel", resumed);
        Assert.True(zombie.transform.position.y < y);
        Assert.Equal("11", PlayerPrefs.GetString("PlayerGems"));
    }

    // req_exp of csv_level_data is the threshold, the rest carries over; level 35 gains no more, and the saved level stops at 30.
    [Fact]
    public void LevelThresholdsAndCap()
    {
        Play.StartStage(("PlayerLevel", 30));
        Play.Do("wait 4");
        // 154 + 3 = 157; minus the 155 threshold leaves 2 carried over.
        GameGUIManager.instance.GainExperience(154);     // level 30 needs 155
        Assert.DoesNotContain("panel GameGUIManager/LevelUpPanel", Play.Do("wait 1", "screen"));

        GameGUIManager.instance.GainExperience(3);
        Assert.Contains("LevelUpPanel/m_level: level 31", Play.Do("wait 1", "screen"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerCurrentExp"));
        // The panel shows level 31 while the saved level stays at 30.
        Assert.Equal(30, PlayerPrefs.GetInt("PlayerLevel"));

        Play.StartStage(("PlayerLevel", 35));
        Play.Do("wait 4");
        // 358 experience at level 35 brings no panel and no level.
        GameGUIManager.instance.GainExperience(179);
        GameGUIManager.instance.GainExperience(179);
        Assert.DoesNotContain("panel GameGUIManager/LevelUpPanel", Play.Do("wait 1", "screen"));
        Assert.Equal(35, PlayerManager.instance.level);
    }
}
