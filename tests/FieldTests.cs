/*
 * Checks the field actions a player takes between fights: buying unit cards, the tutorial, mixing,
 * the info panel, selling, race upgrades, rebirth, and keeping all of it across a restart. Each
 * test prepares save keys and calls Launch. It then sends text commands through Do, which fails
 * the test if a command returns false, and reads the managers' state. Persistence is checked by
 * sending quit, which returns false, and calling Launch again on the same save file. The state is
 * then compared with what was seen before the restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class FieldTests : GameTest
{
    [Fact]
    public void Gacha_PaysForACardThatFliesToItsSlotAndSpawnsAnEGradeUnit()
    {
        Save("CompleteTutorial", 1);
        Launch();

        Do("gacha");
        // A new save starts with 5000 gold, so one gacha costs 1000.
        Assert.Equal(4000, DataManager.GOLD);
        Assert.Single(Scene.Gacha.SpawnedCardObj);
        // The card is still in flight; no unit exists until it lands.
        Assert.Empty(Units);

        // After 1.2 s the card has reached its slot and become one unit of a type from 0 to 5,
        // counted as 1 of a supply of 10.
        Wait(1.2f);
        Assert.Empty(Scene.Gacha.SpawnedCardObj);
        Assert.InRange((int)Assert.Single(Units).myType, 0, 5);
        Assert.Equal("1 / 10", DictionaryManager.Instance.SupplyText.text);
    }

    [Theory]
    [InlineData(500, 0, 1, 0)]
    [InlineData(5000, 10, 1, 0)]
    [InlineData(5000, 9, 2, 1000)]
    public void Gacha_IsRefusedWhenGoldIsShortOrTheSupplyIsFullCountingCardsInFlight(int gold, int units, int taps, int spent)
    {
        Save("Gold", gold);
        // Saves units copies of type 0, so a units value of 10 fills the supply of 10.
        SaveUnits(string.Join(",", Enumerable.Repeat("0", units)));
        Launch();

        for (int i = 0; i < taps; i++)
            Do("gacha");

        Assert.Equal(gold - spent, DataManager.GOLD);
        // With 9 units, the first tap's card in flight takes the last slot, so the second tap is
        // refused: 1000 spent and one card flying.
        Assert.Equal(spent / 1000, Scene.Gacha.SpawnedCardObj.Count);
    }

    [Fact]
    public void Tutorial_RedCardsUntilTheFourthCompletesIt_ThenUpgradesAndSellingOpen()
    {
        Launch();
        Assert.True(TutorialManager.Instance.TutoHand.gameObject.activeSelf);

        // Before the tutorial is done, each gacha gives a LEVEL_E_1 unit, and upgrade and sell
        // change nothing.
        Do("gacha", "gacha", "gacha");
        Wait(1.2f);
        Assert.All(Units, u => Assert.Equal(MobType.LEVEL_E_1, u.myType));
        Do("upgrade 0", "info 0", "sell");
        Assert.Equal(0, UpgradeManager.Instance.CurrentRaceLevels[0]);
        Assert.Equal(3, Units.Count);
        Assert.False(TutorialManager.Instance.CompleteTutorial);

        // The fourth gacha completes the tutorial. Its card is still flying, so after one sale 3 −
        // 1 = 2 units remain.
        Do("close", "gacha");
        Assert.True(TutorialManager.Instance.CompleteTutorial);
        Assert.False(TutorialManager.Instance.TutoHand.gameObject.activeSelf);
        Do("upgrade 0", "info 0", "sell");
        Assert.Equal(1, UpgradeManager.Instance.CurrentRaceLevels[0]);
        Assert.Equal(2, Units.Count);

        Launch();
        Assert.True(TutorialManager.Instance.CompleteTutorial);
        Assert.False(TutorialManager.Instance.TutoHand.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("0,0,5", 0, "5,6")]
    [InlineData("0,5", 0, "0,5")]
    [InlineData("48,48", 48, "54")]
    [InlineData("54,54", 54, "54,54")]
    public void Mix_TurnsTwoUnitsOfATypeBelowSIntoOneOfTheNextLevel(string units, int type, string after)
    {
        SaveUnits(units);
        Launch();

        // In 0,0,5, mixing type 0 takes both 0s and gives one 6; 48,48 gives 54. A lone unit of
        // the type, as in 0,5, and a pair of 54s are left unchanged.
        Do("mix " + type);

        Assert.Equal(after, string.Join(",", Units.Select(u => (int)u.myType).OrderBy(t => t)));
        // MobCounts must match the field count of each of the 60 types after the mix.
        for (int t = 0; t < 60; t++)
            Assert.Equal(Units.Count(u => (int)u.myType == t), MixManager.Instance.MobCounts[t]);
        Assert.False(Commands.Execute("quit"));
        Launch();
        Assert.Equal(after, string.Join(",", Units.Select(u => (int)u.myType).OrderBy(t => t)));
    }

    [Fact]
    public void Info_ShowsTheUnitsStatsSkillsStarsAndSellPrice()
    {
        SaveUnits("30,30");
        Launch();

        Do("info 30");
        CharacterInformationPanel panel = CharacterSelectionManager.Instance.chrInfoPanel;

        Assert.True(panel.myPanel.gameObject.activeSelf);
        // Type 30 shows as Knight B6 with these stats, two skill texts (the third hidden) and four
        // stars, and sells for 3000.
        Assert.Equal("Knight B6", panel.NameText.text);
        Assert.Equal("213", panel.AtkText.text);
        Assert.Equal("2130", panel.HPText.text);
        Assert.Equal("162.5%", panel.SpdText.text);
        Assert.Equal("Bolt: hits every enemy", panel.Skill_1_InfoText.text);
        Assert.Equal("Every 5th hit deals double damage", panel.Skill_2_InfoText.text);
        Assert.False(panel.Skill_3_InfoText.enabled);
        Assert.Equal(4, panel.myStarBox.Stars.Count(s => s.activeSelf));
        Assert.True(panel.sellTap.gameObject.activeSelf);
        Assert.Equal("3000", panel.sellTap.CostText.text);

        Do("close");
        Assert.False(panel.myPanel.gameObject.activeSelf);
        // With no unit of type 31 on the field, the sell tab stays hidden.
        Do("info 31");
        Assert.False(panel.sellTap.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("6,0,6,0,6", true, "0,6,6,6", 500)]
    [InlineData("6,0,6,0,6", false, "0,0,6,6,6", 0)]
    [InlineData("0", true, "0", 0)]
    public void Sell_SellsOneUnitOfTheTypeShownForItsPrice_NotDuringTheTutorialNorTheLastOne(string units, bool tutorialDone, string left, int paid)
    {
        Save("CompleteTutorial", tutorialDone ? 1 : 0);
        SaveUnits(units);
        Launch();

        Do("info 0");
        // SellCharacter is called on the panel directly, after info 0 has chosen type 0.
        CharacterSelectionManager.Instance.chrInfoPanel.SellCharacter();

        // From 6,0,6,0,6, one type 0 unit sells for 500 once the tutorial is done. During the
        // tutorial nothing sells, and the only unit in 0 is never sold.
        Assert.Equal(left, string.Join(",", Units.Select(u => (int)u.myType).OrderBy(t => t)));
        Assert.Equal(5000 + paid, DataManager.GOLD);
        Assert.Equal(Units.Count(u => u.myType == MobType.LEVEL_E_1), MixManager.Instance.MobCounts[0]);
    }

    [Theory]
    [InlineData(5000, true, 1)]
    [InlineData(900, true, 0)]
    [InlineData(5000, false, 0)]
    public void Upgrade_RaisesTheRaceLevelAndItsUnitsForItsPrice(int gold, bool tutorialDone, int level)
    {
        Save("Gold", gold);
        Save("CompleteTutorial", tutorialDone ? 1 : 0);
        SaveUnits("0,1");
        Launch();

        Do("upgrade 0");

        Assert.Equal(level, UpgradeManager.Instance.CurrentRaceLevels[0]);
        // An upgrade costs 1000 and adds 10 % per level to race 0's units: 15 damage becomes 16.5
        // and 150 health becomes 165. With 900 gold, or with the tutorial unfinished, the level
        // stays at 0.
        Assert.Equal(gold - 1000 * level, DataManager.GOLD);
        Assert.Equal(15 * (1 + 0.1f * level), Units[0].CurrentDamage, 3);
        Assert.Equal(150 * (1 + 0.1f * level), Units[0].TempMaxHealth, 3);
        // The race 0 upgrade leaves the type 1 unit at 15 damage.
        Assert.Equal(15, Units[1].CurrentDamage);
        // The next price grows by 1000 a level, so it shows 2000 after one upgrade.
        Assert.Equal((1000 + 1000 * level).ToString(), UpgradeManager.Instance.RedColumn.CostText.text);
        Assert.False(Commands.Execute("quit"));
        Launch();
        Assert.Equal(level, UpgradeManager.Instance.CurrentRaceLevels[0]);
        Assert.Equal(15 * (1 + 0.1f * level), Units[0].CurrentDamage, 3);
        Assert.Equal((1000 + 1000 * level).ToString(), UpgradeManager.Instance.RedColumn.CostText.text);
    }

    [Fact]
    public void Rebirth_PaysTheDiamondsShownAndStartsOverFromStageZero()
    {
        Save("MaxStage", 12);
        Save("RaceLevels0", 3);
        SaveUnits("0");
        Launch();
        // RaceLevels0 of 3 gives 150 × 1.3 = 195 health.
        Assert.Equal(195, Units[0].TempMaxHealth, 3);
        Assert.Equal("120", RebirthManager.Instance.MainPanelCostText.text);

        // The first command: the start's wave gives way to the rebirth's.
        Do("rebirth");
        // The rebirth acts at once: health is back to the base 150 before any Wait.
        Assert.Equal(150, Units[0].TempMaxHealth);
        Assert.Equal(150, Units[0].health);
        Wait(2.5f);

        // The 120 diamonds shown are paid onto a wallet that starts at 0.
        Assert.Equal(120, DataManager.Diamonds);
        Assert.Equal(0, DataManager.CurrentStage);
        Assert.Equal(0, DataManager.MaxStage);
        Assert.Equal(0, UpgradeManager.Instance.CurrentRaceLevels[0]);
        Assert.True(FightManager.Instance.StartFight);
        Assert.Equal(5, Enemies.Count);
        Assert.All(Enemies, e => Assert.Equal(Enums.returnNormalMobHp(0), e.health));
        // After the relaunch, the reset stage and race level must still hold.
        Launch();
        Assert.Equal(0, DataManager.MaxStage);
        Assert.Equal(0, UpgradeManager.Instance.CurrentRaceLevels[0]);
    }

    [Fact]
    public void Saves_KeepTheWalletStagesLevelsUnitsTutorialAndNoAdsOverARestart()
    {
        // A wallet unlike a new save's (5000, 0, 0), and each value changed in play.
        Save("Gold", 9000);
        Save("Diamonds", 1000);
        Save("Potions", 2);
        Launch();
        // Four gachas also complete the tutorial, so the upgrade after them is allowed.
        Do("gacha", "gacha", "gacha", "gacha");
        Wait(1.2f);
        Do("upgrade 0");
        WaitUntil(() => DataManager.CurrentStage == 2, 60);
        // Every receipt post is answered "true", so the paid iap below is granted.
        WWW.Handler = (url, form) => "true";
        Do("shop", "race 2", "shopad");
        UnityPurchasing.MakeNextPurchasePaidForTest();
        Do("iap 0");
        Wait(0.5f);
        string before = Snapshot();
        // 1000 − 300 for race 2 = 700 diamonds; 2 + 1 from the shop ad = 3 potions; iap 0 gave
        // NOADS.
        Assert.Equal((700, 3, true), (DataManager.Diamonds, DataManager.Potions, DataManager.NOADS));

        Assert.False(Commands.Execute("quit"));
        Launch();

        Assert.Equal(before, Snapshot());
    }

    static string Snapshot()
    {
        // Joins every saved value into one string in a fixed order, so a single Assert.Equal
        // compares the whole state before and after the restart.
        return string.Join(" ", DataManager.GOLD, DataManager.Diamonds, DataManager.Potions, DataManager.MaxStage,
            string.Join(",", UpgradeManager.Instance.CurrentRaceLevels), string.Join(",", Units.Select(u => (int)u.myType)),
            TutorialManager.Instance.CompleteTutorial, "NOADS " + DataManager.NOADS);
    }
}
