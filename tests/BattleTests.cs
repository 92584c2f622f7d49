/*
 * Plays the battle loop on prepared saves and checks what it produces: resuming at the saved
 * stage, stage rewards, losses, each stage's wave, unit and enemy skills, pooled effects, and the
 * rules for death, healing and stuns. Each test writes save keys with Save and SaveUnits, starts
 * the game with Launch, advances game time with Wait or WaitUntil, and then reads the managers'
 * state through the Units and Enemies lists. Several tests set a unit's timers or health by hand
 * after Launch. This forces a cast, a hit or a fall at a known moment, so the damage or state can
 * be predicted exactly.
 */
using System.Linq;
using EZ_Pooling;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Start_ResumesTheFightAtTheSavedMaxStage(bool noAds)
    {
        Save("MaxStage", 7);
        Save("NoAds", noAds ? 1 : 0);
        SaveUnits("0");
        Launch();
        // The asserts below expect the fight to have started and the wave to be in place within
        // these 2.5 s of game time.
        Wait(2.5f);

        Assert.Equal(7, DataManager.CurrentStage);
        Assert.True(FightManager.Instance.StartFight);
        Assert.Equal(5, Enemies.Count(e => e.isAlive));
        // CurrentStage counts from 0 while the label counts from 1, so stage 7 shows as STAGE 8.
        Assert.Equal("STAGE 8", UIManager.Instance.StageText.text);
        // The cross promotion message reaches the captured console log only when the save's NoAds
        // is 0.
        Assert.Equal(!noAds, Log.ToString().Contains("cross promotion would show"));
    }

    [Fact]
    public void Win_AdvancesTheStagePaysTheClearRewardAndSavesMaxStage()
    {
        Save("MaxStage", 5);
        SaveUnits("18,19,20,21");
        Launch();
        int gold = DataManager.GOLD;

        // Units 18 to 21 must clear stages 5 and 6 within 60 s of game time, or WaitUntil fails
        // with "timed out".
        WaitUntil(() => DataManager.CurrentStage == 7, 60);

        // 100 + (stage / 5) × 50 for stages 5 and 6; MaxStage is kept one below the current stage.
        Assert.Equal(gold + 300, DataManager.GOLD);
        Assert.Equal(6, DataManager.MaxStage);
        Launch();
        // Launch reloads from the save file, so reading 6 again shows MaxStage was written to
        // disk, not only held in memory.
        Assert.Equal(6, DataManager.MaxStage);
    }

    [Theory]
    [InlineData(20, 19, false)]
    [InlineData(0, 0, false)]
    [InlineData(20, 19, true)]
    public void Loss_StepsBackRevivesTheUnitsAndBringsOutTheRewardCreature(int stage, int stageAfter, bool bothFallTogether)
    {
        Save("MaxStage", stage);
        SaveUnits("0,1");
        Launch();
        // In the true case both sides are killed by hand with 1e9 damage; in the false case the
        // fight plays out on its own until the creature shows.
        if (bothFallTogether)
        {
            // The last unit and the last enemy fall in the same frame.
            Wait(2.2f);
            // The enemies die first and the units right after, with no Wait in between, so both
            // deaths land before the next frame runs.
            foreach (Boss e in Enemies) e.TakeDamage(Units[0], 1e9f, 0);
            foreach (Monster u in Units) u.TakeDamage(Enemies[0], 1e9f, 0);
        }

        // The reward creature showing is taken as the sign that the loss has been handled.
        WaitUntil(() => ADManager.MobObjisShowing, 30);

        // Stage 20 steps back to 19, while stage 0 stays at 0 rather than going below it.
        Assert.Equal(stageAfter, DataManager.CurrentStage);
        Assert.Equal(2, Units.Count);
        Assert.All(Units, u => Assert.True(u.isAlive && u.health == u.TempMaxHealth));
    }

    [Theory]
    [InlineData(3, 5, "", 1f, false)]
    [InlineData(4, 6, "OrcChief Witch", 1.5f, false)]
    [InlineData(9, 6, "Dragon Lich", 1.5f, true)]
    [InlineData(49, 1, "Titan", 10f, true)]
    public void EachStageTypeSpawnsItsWave(int stage, int count, string special, float healthFactor, bool bossLabel)
    {
        Save("MaxStage", stage);
        Launch();
        Wait(0.2f);

        Assert.Equal(count, Enemies.Count);
        // Finds the first enemy whose name, with the (Clone) suffix removed, is one of the
        // space-separated special names.
        Boss boss = Enemies.FirstOrDefault(e => special.Split(' ').Contains(e.name.Replace("(Clone)", "")));
        Assert.Equal(special.Length > 0, boss != null);
        // The special enemy's health (or the first enemy's, when there is none) must be the
        // stage's normal health times the factor. For example, stage 4's OrcChief or Witch has 1.5
        // × returnNormalMobHp(4).
        Assert.Equal(Enums.returnNormalMobHp(stage) * healthFactor, (boss ?? Enemies[0]).health);
        Assert.Equal(bossLabel, UIManager.Instance.BossLabel.activeSelf);
    }

    [Fact]
    public void Battle_UnitsAndEnemiesHitAndCastTheirSkills()
    {
        // Units with every kind of skill up to a boss (the buffs' and the poison's effects: see
        // UnitSkillsDealTheirDamage).
        Save("MaxStage", 8);
        Save("CompleteTutorial", 1);
        SaveUnits("20,23,27,30,31,32,33,34,35,36,37,38,42,49,52");
        Launch();
        bool stunned = false, hurt = false, fast = false, noLimit = false, missile = false;

        // At most 300 steps of 0.1 s, which is 30 s of game time, stopping as soon as stage 10 is
        // reached.
        for (int i = 0; i < 300 && DataManager.CurrentStage < 10; i++)
        {
            Wait(0.1f);
            // Each flag is ORed across the steps, since a stun, a speed buff or a cast holds for
            // only part of the fight.
            stunned |= Enemies.Any(e => e.Sturn_Enable);
            hurt |= Units.Any(u => u.isAlive && u.health < u.TempMaxHealth);
            fast |= Units.Any(u => u.BuffSpd_Enable);
            noLimit |= Units.Any(u => u.NoLimit_Enable && u.CurrentAttackSpeed == 0);
            missile |= Units.Any(u => u.myAttackType == AttackType.Missile && u.state_Attacking);
        }

        Assert.True(DataManager.CurrentStage >= 10, "the boss stage was not cleared");
        Assert.True(stunned && fast && noLimit && missile && hurt);
    }

    // The first cast comes at once; the shots land within 1.2 s, the hit on all at 1.5 s, and the
    // enemy's first hit at 1.7 s (the cast's 0.5 s, its 1 s wait, the 0.2 s swing).
    [Theory]
    [InlineData("MiddleBossObjs", 0, 0.1f)]
    [InlineData("MiddleBossObjs", 1, 0.1f)]
    [InlineData("BossObjs", 0, 1.6f)]
    [InlineData("BossObjs", 1, 1.2f)]
    [InlineData("BigBossObjs", 0, 2f)]
    public void EnemiesCastTheirSkills(string wave, int index, float wait)
    {
        Save("MaxStage", 3);
        SaveUnits("30,30,30");
        Launch();
        Wait(2.3f);
        // Reads the named wave array off FightManager by reflection and takes the prefab at index,
        // so one theory covers each wave's skill.
        var prefab = ((Transform[])typeof(FightManager).GetField(wave).GetValue(FightManager.Instance))[index];
        Boss boss = EZ_PoolManager.Spawn(prefab, FightManager.Instance.BossHeadObj.myTransform.position, Quaternion.identity).GetComponent<Boss>();
        boss.InitBoss(100, 100000);
        boss.health = 60000;
        // Refreshes the enemy gauge with the new boss included before full is summed, so the final
        // fillAmount check compares like with like.
        FightManager.Instance.CheckAndSetEnemyHPGage();
        float full = Enemies.Sum(e => e.health);
        // The HEAL case needs health above 50000 afterwards, so a heal must outweigh this 10000
        // hit on the 60000 set just before.
        boss.TakeDamage(null, 10000, 2);
        // Unit health is snapshotted after the hit, so lost counts only what the enemies deal
        // during wait.
        float[] before = Units.Select(u => u.health).ToArray();

        Wait(wait);
        float[] lost = Units.Select((u, i) => before[i] - u.health).ToArray();

        switch (boss.mySkillType)
        {
            case BossSkillType.HEAL: Assert.True(boss.health > 50000); break;
            case BossSkillType.STURN: Assert.Contains(Units, u => u.Sturn_Enable); break;
            // AGGRO must deal exactly two of the boss's hits in total, summed over all units.
            case BossSkillType.AGGRO: Assert.Equal(2 * boss.CurrentDamage, lost.Sum()); break;
            case BossSkillType.ATTACKALL: Assert.All(lost, l => Assert.True(l >= 120)); break;
            case BossSkillType.ATTACKTHREE: Assert.True(lost.Sum() >= 600); break;
        }
        // The enemy gauge follows the enemies' health, heals included.
        Assert.Equal(Enemies.Sum(e => e.health) / full, FightManager.Instance.Enemy_HPGage.fillAmount, 3);
    }

    // A unit casts, then hits once: the shot deals 150 % to one enemy; the rage doubles the hit;
    // the plague takes 100 % from each of the five enemies ten times a second for 3 s.
    [Theory]
    [InlineData(38, 1.5f, 1.5f + 1)]
    [InlineData(12, 1.5f, 2f)]
    [InlineData(14, 3.5f, 5 * 30 + 1)]
    public void UnitSkillsDealTheirDamage(int type, float wait, float timesDamage)
    {
        Save("MaxStage", 30);
        SaveUnits(type.ToString());
        Launch();
        Monster caster = Units[0];
        caster.AttackSpeed = 0.001f;
        caster.Init(true);
        caster.health = 100000; // outlasts the enemies' hits, so the fight goes on
        // Cooldowns of 1000 keep the caster from hitting or casting during the start's 2.5 s, so
        // before includes nothing it dealt.
        caster.currentHitCoolTime = caster.currentSkillCoolTime = 1000;
        Wait(2.5f);
        float before = Enemies.Sum(e => e.health);

        // Zeroing both cooldowns lets exactly the cast and one hit happen within wait.
        caster.currentHitCoolTime = caster.currentSkillCoolTime = 0;
        Wait(wait);

        // For the plague: 5 enemies × 10 ticks a second × 3 s gives 150 times the damage, and the
        // one hit makes 151.
        Assert.Equal(timesDamage * caster.CurrentDamage, before - Enemies.Sum(e => e.health));
    }

    [Fact]
    public void Projectiles_AreInSightWhileTheyFly()
    {
        SaveUnits("38");
        Launch();
        SkillManager skills = SkillManager.Instance;
        Monster unit = Units[0];
        Boss enemy = Enemies[0];

        // As DO_I and an ATTACKTHREE cast spawn them.
        var shot = skills.Spawn<Skill_G_7>(skills.G_7, unit);
        var enemyShot = skills.Spawn<Boss_Skill_AttackOne>(skills.Boss_AttackOne, enemy);
        shot.DoAnimation(unit);
        enemyShot.DoAnimation(enemy);
        Wait(0.55f);

        // At 0.55 s both projectile bodies must still be active in the hierarchy, not yet hidden.
        Assert.True(shot.myBody.gameObject.activeInHierarchy && enemyShot.myBody.gameObject.activeInHierarchy);
    }

    [Fact]
    public void SkillEffectsGoBackToThePoolOnceTheyHavePlayed()
    {
        Save("MaxStage", 3);
        SaveUnits("50");
        Launch();
        Wait(2.5f);
        SkillManager skills = SkillManager.Instance;
        Monster caster = Units[0];

        var y9 = skills.Spawn<Skill_Y_9>(skills.Y_9, caster);
        var g9 = skills.Spawn<Skill_G_9>(skills.G_9, caster);
        var brown9 = skills.Spawn<Skill_BROWN_9>(skills.BROWN_9, caster);
        y9.DoAnimation(caster);
        g9.DoAnimation(caster);
        brown9.DoAnimation(caster);
        // 3 s must cover the play time of all three effects.
        Wait(3);

        Assert.False(y9.gameObject.activeSelf || g9.gameObject.activeSelf || brown9.gameObject.activeSelf);
    }

    [Fact]
    public void DeathAndHealthRules()
    {
        Save("MaxStage", 3);
        SaveUnits("0,0");
        Launch();
        Wait(2.2f);
        Monster unit = Units[0];
        Boss enemy = Enemies[0];

        unit.TakeDamage(enemy, 50, 0);
        // A 1000 heal after a 50 hit must stop at TempMaxHealth rather than go above it.
        unit.GetHeal(1000);
        Assert.Equal(unit.TempMaxHealth, unit.health);

        unit.TakeDamage(enemy, 10000, 0);
        Assert.False(unit.isAlive);
        // A dead unit stays in the units list; it is not removed.
        Assert.Contains(unit, Units);

        enemy.TakeDamage(unit, 10000, 0);
        Assert.False(enemy.isAlive);
        Assert.Contains(enemy, Enemies);
        Wait(1.1f);
        // A dead enemy stays listed at first and is removed within the 1.1 s.
        Assert.DoesNotContain(enemy, Enemies);

        // A stun lasts its time, then the unit acts again.
        Units[1].Sturn_Enable = true;
        // A 0.5 s stun runs out inside the 0.7 s wait.
        Units[1].currentSturnTime = 0.5f;
        Wait(0.7f);
        Assert.False(Units[1].Sturn_Enable);
    }
}
