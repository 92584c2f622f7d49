// The example's input: each command is the tap that a button of the scene would deliver, or a
// look at the screen (status, and the information panel after info).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Turns one typed line into the call that a tapped button or a look at the screen would make, so
/// every case reaches the same singleton managers that Scene built.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Runs one command line; false after quit.
    /// </summary>
    public static bool Execute(string line)
    {
        // RemoveEmptyEntries drops the blanks left by leading or repeated spaces, so "  gacha"
        // still reads as gacha. A line of only spaces gives no words and is ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;

        // The optional number after the command: "info 7" gives 7, while "info" or "info x" gives
        // -1. That -1 goes unchanged to every command that takes n.
        int n = words.Length > 1 && int.TryParse(words[1], out int v) ? v : -1;
        InappManager shop = InappManager.Instance;
        try
        {
            switch (words[0])
            {
                // The invariant culture makes "0.5" parse the same on any system locale. A "wait"
                // with no second word throws, and the catch below logs it like any other failure.
                case "wait": EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "status": Status(); break;
                case "gacha": Scene.Gacha.DoGacha(); break;
                case "mix": MixDragHandler.Instance.OnDropBox(n, n); break;
                // The panel is filled for unit n first, and only then does Info print what it
                // shows.
                case "info": CharacterSelectionManager.Instance.SetOnCharacterInformationPanel(n); Info(); break;
                case "close": CharacterSelectionManager.Instance.SetOffCharacterInformationPanel(); break;
                case "sell":
                    // activeInHierarchy is false whenever the info panel holding the button is
                    // closed, so sell only taps a button the player could see.
                    if (CharacterSelectionManager.Instance.chrInfoPanel.sellTap.gameObject.activeInHierarchy)
                        CharacterSelectionManager.Instance.chrInfoPanel.SellCharacter();
                    else
                        Console.WriteLine("There is no sell button on the screen.");
                    break;
                case "upgrade": UpgradeManager.Instance.OnPurchaseRaceUpgrades(n); break;
                case "rebirth": RebirthManager.Instance.DoRebirth(); break;
                case "shop":
                    // Only the exact word "close" shuts the shop. "shop" alone, or with any other
                    // word, activates the panel and then enables the shop.
                    if (words.Length > 1 && words[1] == "close")
                        shop.SetDisable();
                    else
                    {
                        shop.myPanel.DoActive(true, true);
                        shop.SetEnable();
                    }
                    break;
                // After the purchase, the race gacha panel's result is printed if the purchase
                // left that panel shown.
                case "race": InShop(() => { shop.PurchaseRandomGacha(n); RaceGachaPanel(); }); break;
                case "package": InShop(() => shop.PurchasePackage(n)); break;
                case "iap": InShop(() => shop.PurchaseInapplItems(n)); break;
                case "restore": InShop(shop.RestorePurchase); break;
                case "shopad":
                    InShop(() =>
                    {
                        // The shop's ad plays only while its button is enabled; otherwise the
                        // countdown text on screen is printed instead.
                        if (shop.ADSButton.enabled)
                            shop.adManager.ShowRewardADSInInappShop();
                        else
                            Console.WriteLine("The ad button waits: " + shop.TimerText.text);
                    });
                    break;
                case "creature":
                    // The reward ad plays only while the static flag says the reward creature is
                    // out.
                    if (ADManager.MobObjisShowing)
                        shop.adManager.ShowRewardADS();
                    else
                        Console.WriteLine("The reward creature is not out.");
                    break;
                // Returning false is what ends Program's read loop. Every other path returns true,
                // including a caught exception.
                case "quit": Application.Quit(); return false;
                default: Console.WriteLine("Unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // As a Unity button's handler: the exception is logged and the game goes on.
            Debug.LogException(e);
        }
        return true;
    }

    /// <summary>
    /// Runs a shop tap only while InappManager reports the shop as enabled. Otherwise it prints a
    /// message, as a closed panel's buttons could not be reached.
    /// </summary>
    static void InShop(Action tap)
    {
        if (InappManager.Instance.InappShopIsEnable)
            tap();
        else
            Console.WriteLine("The shop is closed.");
    }

    static void RaceGachaPanel()
    {
        InappRandomGachaManager panel = InappManager.Instance.RandomGachaManager;
        // Stars are GameObjects, and the rating is the count of those currently active.
        if (panel.gameObject.activeSelf)
            Console.WriteLine("{0}, {1} stars", panel.myNameText.text, panel.GetComponent<StarBox>().Stars.Count(s => s.activeSelf));
    }

    static void Status()
    {
        Console.WriteLine("stage {0} ({1}), max stage {2}", DataManager.CurrentStage, UIManager.Instance.StageText.text, DataManager.MaxStage);
        Console.WriteLine("gold {0}, diamonds {1}, potions {2}, supply {3}, NOADS {4}", DataManager.GOLD, DataManager.Diamonds,
            DataManager.Potions, DictionaryManager.Instance.SupplyText.text, DataManager.NOADS);
        Console.WriteLine("tutorial {0}, race levels {1}", TutorialManager.Instance.CompleteTutorial ? "complete" : TutorialManager.Instance.CurrentSteps.ToString(),
            string.Join(" ", UpgradeManager.Instance.CurrentRaceLevels));
        // One line per unit on the field. The format {2:0} rounds the float health to a whole
        // number, and dead units are marked "(down)".
        foreach (Monster m in MixManager.Instance.CurrentSpawnedMonster)
            Console.WriteLine("  unit {0} {1}: health {2:0}/{3:0}{4}", (int)m.myType, m.myName, m.health, m.TempMaxHealth, m.isAlive ? "" : " (down)");
        // Boss.OnDead leaves dead enemies in bossMobList, so they are still listed, marked
        // "(down)".
        foreach (Boss b in FightManager.Instance.bossMobList)
            Console.WriteLine("  enemy {0}: health {1:0}{2}", b.name, b.health, b.isAlive ? "" : " (down)");
        Console.WriteLine("errors logged: " + Debug.ErrorCount);
    }

    static void Info()
    {
        CharacterInformationPanel p = CharacterSelectionManager.Instance.chrInfoPanel;
        Console.WriteLine("{0}: attack {1}, health {2}, speed {3}, stars {4}", p.NameText.text, p.AtkText.text, p.HPText.text,
            p.SpdText.text, p.myStarBox.Stars.Count(s => s.activeSelf));
        // A disabled text component marks an empty skill slot, which is printed as "-".
        Console.WriteLine("  skill: " + (p.Skill_1_InfoText.enabled ? p.Skill_1_InfoText.text + ", " + p.Skill_1_SkillDamageText.text + ", every " + p.Skill_1_CoolText.text : "-"));
        Console.WriteLine("  passive: " + (p.Skill_2_InfoText.enabled ? p.Skill_2_InfoText.text : "-"));
        Console.WriteLine("  sub passive: " + (p.Skill_3_InfoText.enabled ? p.Skill_3_InfoText.text : "-"));
        // Unlike the sell command, this checks only the button's own activeSelf flag, whatever the
        // panel's state.
        Console.WriteLine("  sell: " + (p.sellTap.gameObject.activeSelf ? p.sellTap.CostText.text + " gold" : "no button"));
    }
}
