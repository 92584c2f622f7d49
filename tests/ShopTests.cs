using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    static InappManager Shop => InappManager.Instance;

    [Fact]
    public void Shop_OpensAndCloses()
    {
        Launch();

        Do("shop");
        Wait(1);
        Assert.True(Shop.InappShopIsEnable && Shop.myPanel.gameObject.activeSelf);
        // Opening the shop slides the main panel down to −1500; closing it brings the panel back
        // to 0.
        Assert.Equal(-1500, UIManager.Instance.MainPanel.anchoredPosition.y);

        Do("shop close");
        Wait(1);
        Assert.False(Shop.InappShopIsEnable || Shop.myPanel.gameObject.activeSelf);
        Assert.Equal(0, UIManager.Instance.MainPanel.anchoredPosition.y);
    }

    [Theory]
    [InlineData(300, 0, true)]
    [InlineData(299, 0, false)]
    [InlineData(300, 10, false)]
    public void RaceGacha_Pays300DiamondsForACToAGradeUnitOfThatRace(int diamonds, int units, bool spawned)
    {
        Save("Diamonds", diamonds);
        SaveUnits(string.Join(",", Enumerable.Repeat("0", units)));
        Launch();

        Do("shop", "race 2");

        // Race 2 costs 300 diamonds. With 299, or with a full supply of 10, the diamonds are kept
        // and nothing spawns.
        Assert.Equal(spawned ? 0 : diamonds, DataManager.Diamonds);
        Monster unit = Units.FirstOrDefault(u => u.myRace == MonsterRace.ELF);
        Assert.Equal(spawned, unit != null);
        if (spawned)
        {
            // The new unit is an ELF of type 18 to 53, and its name and star count are shown in
            // the gacha panel.
            Assert.InRange((int)unit.myType, 18, 53);
            Assert.Equal(unit.myName, Shop.RandomGachaManager.myNameText.text);
            Assert.Equal(unit.myStarLevel, Shop.RandomGachaManager.GetComponent<StarBox>().Stars.Count(s => s.activeSelf));
        }
    }

    [Theory]
    [InlineData(1, 5000, 3000, 15)]
    [InlineData(2, 5000, 0, 20)]
    [InlineData(2, 4999, 4999, 10)]
    public void Package_RaisesTheSupplyForItsPriceInDiamonds(int index, int diamonds, int left, int supply)
    {
        Save("Diamonds", diamonds);
        Launch();

        Do("shop", "package " + index);

        // Package 1 costs 2000 for a supply of 15, and package 2 costs 5000 for 20. With 4999 the
        // second is refused and the supply stays at 10.
        Assert.Equal(left, DataManager.Diamonds);
        Assert.Equal(supply, DataManager.MaxSupplyCount);
        Assert.Equal("0 / " + supply, DictionaryManager.Instance.SupplyText.text);
    }

    [Fact]
    public void Inapp_UnpaidGrantsNothingAndHidesTheLoading_AndRestoreFindsNothing()
    {
        Launch();

        // No purchase was made paid, so both iap taps grant nothing and restore finds nothing.
        Do("shop", "iap 1", "iap 0", "restore");

        Assert.False(LoadingPanel.Instance.LoadingObj.activeSelf);
        Assert.Equal(0, DataManager.Diamonds);
        Assert.False(DataManager.NOADS || DataManager.DOUBLECOIN);
    }

    [Fact]
    public void Inapp_PaidSendsTheReceiptAndGrantsNoAdsAndDoubleCoin()
    {
        string posted = null;
        SaveUnits("18,19,20,21");
        Launch();
        WWW.Handler = (url, form) =>
        {
            // Captures the URL-unescaped form body so the receipt JSON can be matched below.
            posted = System.Uri.UnescapeDataString(Encoding.UTF8.GetString(form.data));
            return "true";
        };

        Do("shop");
        UnityPurchasing.MakeNextPurchasePaidForTest();
        Do("iap 0");
        Wait(0.2f);

        Assert.Matches("\"productId\":\"ugacha_noads\",\"token\":\"[^\"]+\"", posted);
        Assert.True(DataManager.NOADS && DataManager.DOUBLECOIN);
        Assert.False(Shop.NoAdsDoubleCoinButton.enabled);
        Assert.False(LoadingPanel.Instance.LoadingObj.activeSelf);
        int gold = DataManager.GOLD;
        WaitUntil(() => DataManager.CurrentStage == 1, 60);
        // Stage 0's clear reward of 100 is doubled by DOUBLECOIN.
        Assert.Equal(gold + 2 * 100, DataManager.GOLD);
    }

    [Theory]
    [InlineData("true", 0.2f, 1000)]
    [InlineData("false", 0.2f, 0)]
    [InlineData("", 0.2f, 1000)]
    [InlineData(null, 10.5f, 1000)]
    public void Inapp_TheReceiptAnswerDecidesTheReward(string answer, float wait, int diamonds)
    {
        Launch();
        // "true" and "" grant 1000 diamonds and "false" grants nothing. A null answer leaves the
        // purchase pending, and 1000 diamonds are granted by 10.5 s.
        WWW.Handler = (url, form) => answer;

        Do("shop");
        UnityPurchasing.MakeNextPurchasePaidForTest();
        Do("iap 1");
        // An answer ends the purchase within the tap; with none it stays pending, the loading shown.
        Assert.Equal(answer == null, LoadingPanel.Instance.LoadingObj.activeSelf);
        Wait(wait);

        Assert.Equal(diamonds, DataManager.Diamonds);
        Assert.False(LoadingPanel.Instance.LoadingObj.activeSelf);
    }

    [Fact]
    public void ShopAd_PlaysTheVideoGivesAPotionAndWaitsThreeMinutes()
    {
        Launch();

        Do("shop", "shopad");
        Wait(0.1f);

        Assert.Equal(1, DataManager.Potions);
        Assert.Equal(1, Time.timeScale);
        // The button stays disabled after the video, so a second shopad gives no potion until 180
        // s have passed.
        Assert.False(Shop.ADSButton.enabled);
        Do("shopad");
        Wait(0.1f);
        Assert.Equal(1, DataManager.Potions);

        Wait(180);
        Assert.True(Shop.ADSButton.enabled);
    }

    // The reward is rolled when the creature comes out (the game brings it out on a loss); each
    // seed rolls one kind: 5276 gold, 228 diamonds, 3 potions.
    [Theory]
    [InlineData(1, false, 5276, 0, 0)]
    [InlineData(5, true, 0, 228, 0)]
    [InlineData(4, false, 0, 0, 3)]
    public void RewardCreature_PaysTheRolledRewardAfterTheVideo_OrAtOnceWithNoAds(int seed, bool noAds, int gold, int diamonds, int potions)
    {
        Save("NoAds", noAds ? 1 : 0);
        Launch();
        // Seeded after Launch, so the roll made when the creature comes out depends only on this
        // seed.
        UnityEngine.Random.InitState(seed);
        ADManager.DoShowRewardMob();

        Do("creature");
        // Tapping the creature hides it at once.
        Assert.False(ADManager.MobObjisShowing);
        // The loading stays up while the video plays; with NOADS the reward is paid at once.
        Assert.Equal(!noAds, LoadingPanel.Instance.LoadingObj.activeSelf);
        Wait(0.6f);

        Assert.Equal((5000 + gold, diamonds, potions), (DataManager.GOLD, DataManager.Diamonds, DataManager.Potions));
        UIManager ui = UIManager.Instance;
        Assert.Equal($"{5000 + gold} {diamonds} {potions}", $"{ui.GoldText.text} {ui.DiaText.text} {ui.PotionText.text}");
        ADManager ad = Shop.adManager;
        // Picks the drop set of the rolled kind; each drop object must be active exactly when it
        // belongs to that set.
        RewardDropItems[] rolled = gold > 0 ? ad.RewardGolds : diamonds > 0 ? ad.RewardDias : ad.RewardPotions;
        Assert.All(ad.RewardGolds.Concat(ad.RewardDias).Concat(ad.RewardPotions),
            d => Assert.Equal(rolled.Contains(d), d.gameObject.activeSelf));
    }
}
