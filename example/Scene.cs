// The example's scene: builds in code what the game's scene and prefabs hold, sets every field the
// scripts read (as the inspector would), all under an inactive root that is then activated, as a
// scene load. Missing art is a blank Sprite; particles, missiles, cards and rewards are blank objects.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Load wires every manager and then activates the hierarchy once. The helpers below create
/// GameObjects under a parent, and Many fills arrays of them by index.
/// </summary>
public static class Scene
{
    /// <summary>The gacha button's manager (it has no Instance of its own).</summary>
    public static GachaManager Gacha;

    /// <summary>
    /// Parent of every template (units, enemies, effects, grid box, card, particles, missiles). It
    /// stays inactive, so the templates' scripts do not run while they sit here.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// Indexed by race = type % 6; the same order as the SkillTable rows and the info panel's
    /// colors.
    /// </summary>
    static readonly string[] RaceNames = { "Knight", "Wolf", "Archer", "Treant", "Shade", "Golem" };

    // The active skill of each race (row: red, yellow, green, brown, purple, blue) at each column
    // level 1-10; the effect skills sit where their class names put them (Skill_R_6: red, level 6).
    static readonly string[,] SkillTable =
    {
        { "", "", "Z", "U", "Z", "A", "U", "B", "C", "D" },
        { "", "", "ZZ", "V", "ZZ", "V", "E", "V", "F", "G" },
        { "", "", "ZZZ", "ZZZ", "X", "H", "I", "ZZZ", "J", "K" },
        { "", "", "X", "X", "Y", "X", "Y", "X", "L", "M" },
        { "", "", "Y", "Y", "ZZZ", "Y", "W", "N", "O", "P" },
        { "", "", "W", "W", "Z", "Q", "W", "R", "S", "T" },
    };

    // By MobSkillType − 1 (A … Z, ZZ, ZZZ): what the skill does, and its damage.
    static readonly string[] ActiveInfo =
    {
        "Bolt: hits every enemy", "Bolt: hits one enemy", "Giant blade: hits every enemy",
        "Meteors: hit every enemy", "Arrow rain: hits every enemy", "Spear storm: hits every enemy",
        "Lightning: hits one enemy", "Poison shot: poisons one enemy", "Piercing shot: hits one enemy",
        "Spear sweep: takes half of one enemy's health", "Venom shot: hits and poisons one enemy",
        "Boomerangs: hit up to five enemies", "Heavy swing: hits one enemy, heals by half",
        "Arrow drop: hits every enemy", "Drain swing: hits one enemy, heals by half",
        "Poison swing: poisons one enemy", "Blade swing: hits every enemy", "Spear thrust: hits every enemy",
        "Boomerangs: hit every enemy", "Sky strike: hits every enemy", "War cry: every ally's damage x2",
        "Haste: every ally attacks twice as fast", "No limit: attacks without pause", "Heal: heals every ally",
        "Stun: stuns every enemy", "Rage: own damage x2", "Quick: attacks twice as fast",
        "Plague: poisons every enemy",
    };
    /// <summary>
    /// Parallel to ActiveInfo: both have 28 entries, and the same index gives a skill's text and
    /// its damage.
    /// </summary>
    static readonly string[] ActiveDamage =
    {
        "120%", "230%", "150%", "200%", "120%", "150%", "200%", "150% a tick", "150%", "50% of health",
        "350%", "120%", "275%", "150%", "230%", "100% a tick", "120%", "150%", "150%", "200%", "-", "-",
        "-", "100%", "-", "-", "-", "100% a tick",
    };
    // By PassiveType − 1; the units carry only E and F.
    static readonly string[] PassiveInfo =
    {
        "", "", "", "", "Every 5th hit deals double damage", "From the 10th hit on, every hit adds 10% damage",
    };

    public static void Load()
    {
        var root = new GameObject("Scene");
        // The root starts inactive, so no Awake runs while fields are still unset. Activating it
        // at the end runs them all with every field in place.
        root.SetActive(false);
        Transform r = root.transform;
        prefabs = Go("Prefabs", r).transform;
        // Set inactive on its own, so the templates stay dormant even after the root is activated.
        prefabs.gameObject.SetActive(false);
        RectTransform canvas = Rect("Canvas", r);
        canvas.sizeDelta = new Vector2(1080, 1920);
        RectTransform main = Rect("MainPanel", canvas);
        Transform pool = Go("PoolManager", r).transform;

        var game = Add<GameManager>("GameManager", r);
        game.mainCanvas = canvas;

        var ui = Add<UIManager>("UIManager", r);
        ui.GoldText = Txt("Gold", main);
        ui.DiaText = Txt("Diamonds", main);
        ui.PotionText = Txt("Potions", main);
        ui.StageText = Txt("Stage", main);
        ui.BossLabel = Go("BossLabel", main, true);
        ui.MainPanel = main;
        ui.NoticeBox = Add<NoticeBox>("NoticeBox", canvas, true);
        ui.NoticeBox.SuccessNotice = Img("Win", ui.NoticeBox.transform);
        ui.NoticeBox.FailNotice = Img("Lose", ui.NoticeBox.transform);
        Add<CoinAnimationManager>("CoinAnimationManager", r);
        Add<DictionaryManager>("DictionaryManager", r).SupplyText = Txt("Supply", main);
        Add<RebirthManager>("RebirthManager", r).MainPanelCostText = Txt("RebirthReward", main);
        var loading = Add<LoadingPanel>("LoadingPanel", canvas, true);
        loading.LoadingObj = Go("Loading", loading.transform, true);

        var sound = Add<SoundManager>("SoundManager", r);
        sound.BGMSource = sound.gameObject.AddComponent<AudioSource>();
        sound.SFXSource = Add<AudioSource>("SFX", sound.transform);
        // Reflection gives every public AudioClip field of SoundManager a blank clip named after
        // the field, so no sound the code plays is missing.
        foreach (FieldInfo f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip { name = f.Name });
        sound.SkillClips = Many(17, i => new AudioClip { name = "Skill" + i });

        var fight = Add<FightManager>("FightManager", r);
        // Three backgrounds, paired by index with the three colors on the next line.
        fight.BackGrounds = Many(3, i => Go("BackGround" + i, r).transform);
        fight.BackGroundColors = new[] { new Color(0.5f, 0.8f, 1f), new Color(1f, 0.8f, 0.5f), new Color(0.4f, 0.3f, 0.5f) };
        // Normal enemies keep BossSkillType.NONE and cooldown 0, so Boss.FixedUpdate never counts
        // a skill down for them.
        fight.NormalEnemyObjs = new[] { Enemy("Slime", AttackType.Melee), Enemy("Goblin", AttackType.Melee), Enemy("Bat", AttackType.Missile) };
        // OrcChief heals every listed enemy every 8 s. Witch stuns the picked unit every 8 s for 2
        // s, the time Boss copies into the unit's currentSturnTime.
        fight.MiddleBossObjs = new[] { Enemy("OrcChief", AttackType.Melee, BossSkillType.HEAL, 8), Enemy("Witch", AttackType.Missile, BossSkillType.STURN, 8, 2) };
        fight.BossObjs = new[] { Enemy("Dragon", AttackType.Missile, BossSkillType.ATTACKALL, 10), Enemy("Lich", AttackType.Missile, BossSkillType.ATTACKTHREE, 8) };
        // Titan's AGGRO sets its attack buff to 4 s every 10 s, and Boss.FixedUpdate doubles its
        // hits while the buff lasts.
        fight.BigBossObjs = new[] { Enemy("Titan", AttackType.Melee, BossSkillType.AGGRO, 10, 4) };
        fight.Player_HPGage = Img("PlayerHP", main);
        fight.Enemy_HPGage = Img("EnemyHP", main);
        fight.PoolingManager = pool;
        fight.playerHeadObj = Add<PlayerHead>("PlayerHead", r);
        fight.playerHeadObj.HPMarker = Rect("PlayerMarker", main);
        // The player head sits at x 3.5 and the enemy head at x 9, each at half the lane's height.
        Place(fight.playerHeadObj.transform, 3.5f);
        fight.BossHeadObj = Add<EnemyHead>("EnemyHead", r);
        fight.BossHeadObj.HPMarker = Rect("EnemyMarker", main);
        fight.BossHeadObj.BarWidth = -400;
        Place(fight.BossHeadObj.transform, 9f);

        var mix = Add<MixManager>("MixManager", r);
        // E_Mobs takes types 0-5 and Mobs types 6-59, so together they cover all 60 types,
        // matching the 60 entries of ChracterList.
        mix.E_Mobs = Many(6, Unit);
        mix.Mobs = Many(54, i => Unit(i + 6));
        var drag = Add<MixDragHandler>("MixDragHandler", r);
        drag.GridParent = Rect("Grid", main);
        // The grid box template needs a child named Count, so one is added.
        drag.GridBoxPrefab = Rect("GridBox", prefabs);
        Txt("Count", drag.GridBoxPrefab);

        var upgrades = Add<UpgradeManager>("UpgradeManager", r);
        upgrades.RedColumn = Column("Red", main);
        upgrades.YellowColumn = Column("Yellow", main);
        upgrades.GreenColumn = Column("Green", main);
        upgrades.BrownColumn = Column("Brown", main);
        upgrades.PurpleColumn = Column("Purple", main);
        upgrades.BlueColumn = Column("Blue", main);

        var skills = Add<SkillManager>("SkillManager", r);
        // A field named Boss_X gets a prefab with the class Boss_Skill_X, and any other field X
        // gets the class Skill_X. For example, Boss_Atkall becomes Boss_Skill_Atkall, the class
        // that Boss.DoSkill spawns.
        foreach (FieldInfo f in typeof(SkillManager).GetFields())
            if (f.FieldType == typeof(Transform))
                f.SetValue(skills, Effect(f.Name.StartsWith("Boss_") ? "Boss_Skill_" + f.Name.Substring(5) : "Skill_" + f.Name));
        skills.SkillFlash = Img("SkillFlash", canvas);
        var particles = Add<ParticleManager>("ParticleManager", r);
        // Each Transform field of ParticleManager gets an empty object named after the field.
        foreach (FieldInfo f in typeof(ParticleManager).GetFields())
            if (f.FieldType == typeof(Transform)) f.SetValue(particles, Go(f.Name, prefabs).transform);
        particles.HitParticles = Many(5, i => Go("Hit" + i, prefabs).transform);
        particles.MeleeHitParticles = Many(6, i => Go("MeleeHit" + i, prefabs).transform);
        Add<MissileManager>("MissileManager", r).Missiles = Many(6, i => Add<SpriteRenderer>("Missile" + i, prefabs).transform);

        var tutorial = Add<TutorialManager>("TutorialManager", r);
        Gacha = Add<GachaManager>("GachaManager", r);
        Gacha.GachaButton = Rect("GachaButton", main);
        Gacha.TempCardObj = Img("Card", prefabs).transform;
        Gacha.TempCardStartHead = Rect("CardStart", canvas);
        Gacha.TempCardEndHead = Rect("CardEnd", canvas);
        // Six slots in a row at y -700, with x running -450, -270, -90, 90, 270 and 450, a step of
        // 180.
        Gacha.targetPositions = Many(6, i => Slot("Slot" + i, main, -450 + 180 * i, -700));
        // The tutorial hand is a child of the gacha button.
        tutorial.TutoHand = Add<TutoHand>("TutoHand", Gacha.GachaButton, true);
        tutorial.TutoHand.myImage = tutorial.TutoHand.gameObject.AddComponent<Image>();
        tutorial.TutoHand.HandSprites = Many(2, i => new Sprite { name = "Hand" + i });

        BuildShop(r, canvas);
        BuildInfoPanel(r, canvas);

        root.SetActive(true);

        // The scene's start, past FightManager's DelayStart (0.1 s) that opens the first fight.
        EngineLoop.Run(0.2f);
    }

    static void BuildShop(Transform r, RectTransform canvas)
    {
        var inapp = Add<InappManager>("InappManager", r);
        inapp.myPanel = Add<UIPanels>("Shop", canvas, true);
        Transform shop = inapp.myPanel.transform;
        // The shop panel starts hidden; the "shop" command shows it with DoActive.
        inapp.myPanel.gameObject.SetActive(false);
        inapp.BackGroundImage = Img("ShopBackGround", shop);
        inapp.TheRope = Rect("Rope", shop);
        inapp.TheRopeMonster = Rect("RopeMonster", shop);
        inapp.SpeachBubble = Rect("SpeachBubble", shop);
        inapp.RestoreButton = Rect("RestoreButton", shop);
        inapp.InappFullBox = Rect("FullBox", shop);
        inapp.SpeachText = Txt("Speach", inapp.SpeachBubble);
        inapp.RandomTexts = new[] { "Welcome!", "Looking for something strong?", "Fresh units, today only!" };
        inapp.ButtonImage = Img("NoAdsButton", shop);
        // The no-ads button and its image share one GameObject.
        inapp.NoAdsDoubleCoinButton = inapp.ButtonImage.gameObject.AddComponent<Button>();
        inapp.EnableGraphics = new Graphic[] { Txt("NoAdsPrice", inapp.ButtonImage.transform) };
        // Chained assignment: all three enable colors are white, and on the next line all three
        // disable colors are gray.
        inapp.EnableColor = inapp.ADSEnableColor = inapp.VideoImageEnableColor = Color.white;
        inapp.DisableColor = inapp.ADSDisableColor = inapp.VideoImageDisableColor = Color.gray;
        inapp.TimerText = Txt("AdTimer", shop);
        inapp.ADSButton = Add<Button>("AdButton", shop, true);
        inapp.ADSButtonImage = inapp.ADSButton.gameObject.AddComponent<Image>();
        inapp.VideoImage = Img("VideoIcon", inapp.ADSButton.transform);

        var gacha = inapp.RandomGachaManager = Add<InappRandomGachaManager>("RaceGacha", shop, true);
        // The race gacha panel carries its own StarBox with six stars; Commands.RaceGachaPanel
        // counts the active ones.
        gacha.gameObject.AddComponent<StarBox>().Stars = Stars(gacha.transform);
        gacha.myNameText = Txt("Name", gacha.transform);
        // Six races, each with six objects.
        gacha.Race_1_Objs = RaceObjs(0, gacha.transform);
        gacha.Race_2_Objs = RaceObjs(1, gacha.transform);
        gacha.Race_3_Objs = RaceObjs(2, gacha.transform);
        gacha.Race_4_Objs = RaceObjs(3, gacha.transform);
        gacha.Race_5_Objs = RaceObjs(4, gacha.transform);
        gacha.Race_6_Objs = RaceObjs(5, gacha.transform);

        var ad = inapp.adManager = Add<ADManager>("ADManager", r);
        ad.MobObject = Rect("RewardCreature", canvas);
        // Five drop items per currency, each with a Rigidbody2D.
        ad.RewardGolds = Drops("Gold", canvas);
        ad.RewardDias = Drops("Dia", canvas);
        ad.RewardPotions = Drops("Potion", canvas);
    }

    static void BuildInfoPanel(Transform r, RectTransform canvas)
    {
        var select = Add<CharacterSelectionManager>("CharacterSelection", r);
        // The info panel's script lives on the selection manager's object. Its visible panel,
        // myPanel, is a separate object under the canvas.
        var info = select.chrInfoPanel = select.gameObject.AddComponent<CharacterInformationPanel>();
        info.myPanel = Add<UIPanels>("InfoPanel", canvas, true);
        Transform p = info.myPanel.transform;
        // The sell button is a child of the info panel, so it is active in the hierarchy only
        // while the panel is.
        info.sellTap = Add<SellTap>("SellButton", p, true);
        info.sellTap.CostText = Txt("Price", info.sellTap.transform);
        info.CharacterBackGround = Img("CharacterBackGround", p);
        info.CharacterRaceBG = Img("RaceBackGround", p);
        // One array serves both color fields, in the SkillTable row order: red, yellow, green,
        // brown, purple, blue.
        info.CBColors = info.RaceBGColors = new[] { Color.red, Color.yellow, Color.green, new Color(0.6f, 0.4f, 0.2f), Color.magenta, Color.blue };
        info.RaceBGSprites = Many(6, i => new Sprite { name = "Race" + i });
        // 28 active-skill sprites, one for each entry of ActiveInfo, ActiveDamage and the cooldown
        // texts.
        info.Skill_Active_Sprites = Many(28, i => new Sprite { name = "Active" + i });
        info.Skill_Passive_Sprites = Many(6, i => new Sprite { name = "Passive" + i });
        info.DisableSprite = new Sprite { name = "Disabled" };
        info.Skill_Active_Info = ActiveInfo;
        info.Skill_Active_SkillDamage = ActiveDamage;
        // Every cooldown text reads "8 s", matching the SkillCoolTimeMax of 8 that Unit gives
        // every unit.
        info.Skill_Active_SkillCoolTime = Many(28, i => "8 s");
        // PassiveInfo's first four entries are empty, since units only get E or F.
        info.Skill_Passive_Info = PassiveInfo;
        info.myStarBox = Add<StarBox>("StarBox", p, true);
        info.myStarBox.Stars = Stars(info.myStarBox.transform);
        info.NameText = Txt("Name", p);
        info.AtkText = Txt("Attack", p);
        info.HPText = Txt("Health", p);
        info.SpdText = Txt("Speed", p);
        info.Skill_1_InfoText = Txt("Skill1Info", p);
        info.Skill_1_SkillDamageText = Txt("Skill1Damage", p);
        info.Skill_1_CoolText = Txt("Skill1Cool", p);
        info.Skill_1_IconImages = Many(2, i => Img("Skill1Icon" + i, p));
        info.Skill_2_InfoText = Txt("Skill2Info", p);
        info.Skill_3_InfoText = Txt("Skill3Info", p);
        info.Skill_1_Image = Img("Skill1", p);
        info.Skill_2_Image = Img("Skill2", p);
        info.Skill_3_Image = Img("Skill3", p);
        // 60 character slots, one for each unit type.
        info.ChracterList = Many(60, i => Go("Character" + i, p, true).transform);
    }

    /// <summary>
    /// A unit prefab: race = type % 6, column level = type / 6 + 1; stats grow with the level.
    /// </summary>
    static Transform Unit(int type)
    {
        // Worked example for type 20: race 2 (Archer), level 3, grade (20 - 6) / 12 + 1 = 2. Types
        // 0-5 are grade 0, and type 59 reaches grade 5, the last letter of "EDCBAS".
        int race = type % 6, level = type / 6, grade = type < 6 ? 0 : (type - 6) / 12 + 1;
        var m = Add<Monster>("Mob" + type, prefabs);
        m.myType = (MobType)type;
        m.myRace = (MonsterRace)race;
        // Type 20 gives "Archer C4" and type 6 gives "Knight D2".
        m.myName = string.Format("{0} {1}{2}", RaceNames[race], "EDCBAS"[grade], level + 1);
        m.myStarLevel = grade + 1;
        m.ResellCost = 500 * (level + 1);
        // For level 3 the factor is 1.7^3 = 4.913, so damage is round(73.695) = 74 and health is
        // round(736.95) = 737. Resell cost is 2000 and attack speed is 1 + 3 / 8 = 1.375.
        m.startDamage = (int)Math.Round(15 * Math.Pow(1.7, level));
        m.startHealth = (float)Math.Round(150 * Math.Pow(1.7, level));
        m.AttackSpeed = 1f + level / 8f;
        m.DelayHitTime = 0.2f;
        m.SkillCoolTimeMax = 8f;
        m.SkillContinuesTime = 3f;
        // Races 2 and 5 shoot missiles; the rest fight in melee.
        m.myAttackType = race == 2 || race == 5 ? AttackType.Missile : AttackType.Melee;
        // Race 4 flies, and Body then puts its LocalHead under an extra FlyingMobDefault child.
        m.myMoveType = race == 4 ? MoveType.FLYING : MoveType.Move;
        // The level picks the column. Columns 0 and 1 are empty, so those units get NONE; race 2
        // at level 3 gets "ZZZ".
        string skill = SkillTable[race, level];
        m.mySkillType = skill.Length > 0 ? Enum.Parse<MobSkillType>(skill) : MobSkillType.NONE;
        // A passive starts at level 4 (column 5): even races get E and odd races get F.
        m.myPassiveType = level < 4 ? PassiveType.NONE : race % 2 == 0 ? PassiveType.E : PassiveType.F;
        Body(m, m.myMoveType == MoveType.FLYING ? Go("FlyingMobDefault", m.transform).transform : m.transform);
        return m.transform;
    }

    /// <summary>
    /// An enemy prefab; InitBoss gives it the stage's damage and health.
    /// </summary>
    static Transform Enemy(string name, AttackType attack, BossSkillType skill = BossSkillType.NONE, float cool = 0, float lasts = 0)
    {
        var b = Add<Boss>(name, prefabs);
        // Every enemy, whatever its size, is of race BOSS.
        b.myRace = MonsterRace.BOSS;
        b.myAttackType = attack;
        b.mySkillType = skill;
        b.SkillCoolTimeMax = cool;
        b.SkillContinuesTime = lasts;
        b.DelayHitTime = 0.2f;
        Body(b, b.transform);
        return b.transform;
    }

    /// <summary>
    /// The children a unit's code finds or reads: LocalHead (with the Animator), Sturn_Object,
    /// ShootPos and HitStandard.
    /// </summary>
    static void Body(LivingEntity e, Transform headParent)
    {
        // Boss.Awake finds the child by the name "LocalHead" and reads its Animator.
        Transform head = Add<Animator>("LocalHead", headParent).transform;
        e.SturnObject = Go("Sturn_Object", e.transform).transform;
        e.ShootPos = Go("ShootPos", e.transform).transform;
        // HitStandard hangs under the head. Boss.DelayHit spawns its hit particle at the target's
        // HitStandard position.
        e.HitStandard = Go("HitStandard", head).transform;
        e.ShootPos.localPosition = e.HitStandard.localPosition = new Vector3(0, 0.5f, 0);
    }

    /// <summary>
    /// A skill effect prefab with the children its fields name: a body, or three sprites for an array.
    /// </summary>
    static Transform Effect(string className)
    {
        // Finds the effect class by name in the assembly that holds SkillManager.
        Type type = typeof(SkillManager).Assembly.GetType(className);
        GameObject g = Go(className, prefabs);
        Component skill = g.AddComponent(type);
        Transform[] parts = null;
        foreach (FieldInfo f in type.GetFields())
        {
            // Each Transform field except myTransform gets its own Body child. Each Transform[]
            // field gets three Part children, which are kept in parts.
            if (f.FieldType == typeof(Transform) && f.Name != "myTransform")
                f.SetValue(skill, Add<SpriteRenderer>("Body", g.transform).transform);
            else if (f.FieldType == typeof(Transform[]))
                f.SetValue(skill, parts = Many(3, i => Add<SpriteRenderer>("Part" + i, g.transform).transform));
        }
        // A second pass fills SpriteRenderer[] fields from the same Part children, so the first
        // loop must have made them whatever the field order.
        foreach (FieldInfo f in type.GetFields())
            if (f.FieldType == typeof(SpriteRenderer[]))
                f.SetValue(skill, Array.ConvertAll(parts, t => t.GetComponent<SpriteRenderer>()));
        return g.transform;
    }

    /// <summary>
    /// Puts a head at x, at 0.5 of the lane's height there.
    /// </summary>
    static void Place(Transform head, float x)
    {
        // x is set first at y 0, so GetCurrentY works on the head at its final x before y is set.
        head.position = new Vector2(x, 0);
        head.position = new Vector2(x, GameManager.GetCurrentY(head, 0.5f));
    }

    static UpgradeColumn Column(string name, Transform parent)
    {
        var c = Add<UpgradeColumn>(name + "Column", parent, true);
        c.LevelText = Txt("Level", c.transform);
        c.CostText = Txt("Cost", c.transform);
        return c;
    }

    static RewardDropItems[] Drops(string name, Transform parent)
    {
        return Many(5, i =>
        {
            var d = Add<RewardDropItems>(name + i, parent, true);
            d.gameObject.AddComponent<Rigidbody2D>();
            return d;
        });
    }

    static GameObject[] Stars(Transform parent) => Many(6, i => Go("Star" + i, parent, true));

    static Transform[] RaceObjs(int race, Transform parent) => Many(6, i => Go("Race" + race + "_" + i, parent, true).transform);

    static RectTransform Slot(string name, Transform parent, float x, float y)
    {
        RectTransform t = Rect(name, parent);
        t.anchoredPosition = new Vector2(x, y);
        return t;
    }

    static GameObject Go(string name, Transform parent, bool rect = false)
    {
        // With rect, the RectTransform is present from creation, as UI children need.
        var g = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // worldPositionStays false keeps the new object's local values under its parent.
        g.transform.SetParent(parent, false);
        return g;
    }

    static T Add<T>(string name, Transform parent, bool rect = false) where T : Component => Go(name, parent, rect).AddComponent<T>();

    static RectTransform Rect(string name, Transform parent) => (RectTransform)Go(name, parent, true).transform;

    static Text Txt(string name, Transform parent) => Add<Text>(name, parent, true);

    static Image Img(string name, Transform parent) => Add<Image>(name, parent, true);

    static T[] Many<T>(int count, Func<int, T> make)
    {
        var a = new T[count];
        // make runs in index order, so the names and positions built from i follow the array
        // order.
        for (int i = 0; i < count; i++) a[i] = make(i);
        return a;
    }
}
