/*
 * Fills a popup with one monster's details: name, attack, health and speed, its active, passive
 * and sub-passive skill slots, race-coloured background, star level and a sell tab. The monster's
 * enum values pick entries from the inspector arrays, so each array needs an entry for every value
 * used. Selling despawns one spawned monster of the shown type and pays its resell cost. It then
 * closes the panel and refreshes the grid, the HP gauge and the supply text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterInformationPanel : MonoBehaviour
{

    public UIPanels myPanel;
    public SellTap sellTap;

    public Image CharacterBackGround;
    public Image CharacterRaceBG;
    public Color[] CBColors;
    public Color[] RaceBGColors;

    [Space(10f)] public Sprite[] RaceBGSprites;

    public Sprite[] Skill_Active_Sprites;
    public Sprite[] Skill_Passive_Sprites;
    public Sprite[] Skill_SubPassive_Sprites;
    public Sprite DisableSprite;




    [Header("Actives Info")] public string[] Skill_Active_Info;
    public string[] Skill_Active_SkillDamage;
    public string[] Skill_Active_SkillCoolTime;

    [TextArea]
    public string[] Skill_Passive_Info;

    [Header("Sub Passive Info")] public string[] Skill_SubPassive_Info;


    /// <summary>
    /// Static; holds the monster last passed to Init, and SellCharacter matches spawned monsters
    /// against its type index.
    /// </summary>
    public static Monster CurrentConnectedMob;



    public StarBox myStarBox;

    public Text NameText;
    public Text AtkText;
    public Text HPText;
    public Text SpdText;

    [Header("Skill_Active")] public Text Skill_1_InfoText;
    public Text Skill_1_SkillDamageText;
    public Text Skill_1_CoolText;
    public Image[] Skill_1_IconImages;

    [Header("Skill_Passive")] public Text Skill_2_InfoText;

    [Header("Skill_SubPassive")] public Text Skill_3_InfoText;

    [Space(20f)] public Image Skill_1_Image;
    public Image Skill_2_Image;
    public Image Skill_3_Image;

    public Transform[] ChracterList;


    /// <summary>
    /// The panel starts hidden.
    /// </summary>
    void Start()
    {
        myPanel.DoDeactive();
    }

    public void DoActive(Monster mob)
    {
        myPanel.DoActive(true, false);
        Init(mob);
    }

    public void DoDeactive()
    {
        // Turns every character model off before hiding, so none stays active behind the closed
        // panel.
        SetAllCharacterOff();
        myPanel.DoDeactive();
    }
    
    public void Init(Monster mob)
    {
        CurrentConnectedMob = mob;
        NameText.text = mob.myName;

        AtkText.text = string.Format("{0}", mob.startDamage);

        HPText.text = string.Format("{0}", mob.startHealth);

        // For example, AttackSpeed 1.5 shows as 150%.
        SpdText.text = string.Format("{0}%", (mob.AttackSpeed * 100f).ToString());


        bool skill_A_Tru = !mob.mySkillType.Equals(MobSkillType.NONE);
        bool skill_P_Tru = !mob.myPassiveType.Equals(PassiveType.NONE);
        bool skill_Sub_Tru = !mob.mySubPassiveType.Equals(SubPassiveType.NONE);

        // Each skill enum's value minus one indexes its arrays, so an active skill of value 3
        // reads Skill_Active_Sprites[2]. With NONE the index is 0 and only DisableSprite is used.
        SetSkill1(skill_A_Tru, skill_A_Tru ? (int)mob.mySkillType - 1 : 0);
        SetSkill2(skill_P_Tru, skill_P_Tru ? (int)mob.myPassiveType - 1 : 0);
        SetSkill3(skill_Sub_Tru, skill_Sub_Tru ? (int)mob.mySubPassiveType - 1 : 0);


        // The race index selects the background colour, race sprite and race colour, so those
        // three arrays must be aligned by race.
        int index = mob.GetMyRaceIndex();

        SetCharacterOn(mob.GetMyTypeIndex());
        CharacterBackGround.color = CBColors[index];


        CharacterRaceBG.sprite = RaceBGSprites[index];
        CharacterRaceBG.color = RaceBGColors[index];
        // Resizes the image to the new sprite's own size.
        CharacterRaceBG.SetNativeSize();

        myStarBox.SetStars(mob.myStarLevel);
        // The tab receives whether selling is allowed, plus the price to display.
        sellTap.SetSelltap(CheckSellTap(mob.GetMyTypeIndex()), mob.ResellCost);

        SoundManager.Instance.OnCharacterPopup();

    }

    /// <summary>
    /// Shows only the model at the type index; an index outside the list leaves every model hidden.
    /// </summary>
    private void SetCharacterOn(int index)
    {
        for (int i = 0; i < ChracterList.Length; i++)
        {
            ChracterList[i].gameObject.SetActive(i.Equals(index));
        }
    }

    private void SetAllCharacterOff()
    {
        for (int i = 0; i < ChracterList.Length; i++)
        {
            ChracterList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows or hides the active-skill texts and icons together. When tru is false, the texts keep
    /// their old contents but are disabled.
    /// </summary>
    private void SetSkill1(bool tru, int index)
    {
        Skill_1_InfoText.enabled = tru;
        Skill_1_SkillDamageText.enabled = tru;
        Skill_1_CoolText.enabled = tru;
        Skill_1_Image.sprite = tru ? Skill_Active_Sprites[index] : DisableSprite;
        Skill_1_Image.SetNativeSize();
        for (int i = 0; i < Skill_1_IconImages.Length; i++)
        {
            Skill_1_IconImages[i].enabled = tru;
        }

        if (tru)
        {
            Skill_1_InfoText.text = Skill_Active_Info[index];
            Skill_1_SkillDamageText.text = Skill_Active_SkillDamage[index];
            Skill_1_CoolText.text = Skill_Active_SkillCoolTime[index];
        }
    }


    private void SetSkill2(bool tru, int index)
    {
        Skill_2_InfoText.enabled = tru;

        Skill_2_Image.sprite = tru ? Skill_Passive_Sprites[index] : DisableSprite;
        Skill_2_Image.SetNativeSize();
        if (tru)
        {
            Skill_2_InfoText.text = Skill_Passive_Info[index];
        }
    }

    private void SetSkill3(bool tru, int index)
    {
        Skill_3_InfoText.enabled = tru;
        Skill_3_Image.sprite = tru ? Skill_SubPassive_Sprites[index] : DisableSprite;
        Skill_3_Image.SetNativeSize();
        if (tru)
        {
            Skill_3_InfoText.text = Skill_SubPassive_Info[index];
        }
    }

    public void SellCharacter()
    {


        if (!TutorialManager.Instance.CompleteTutorial) // 튜토리얼 중일 때는 어떠한 판매도 일어나지 않음
            return;

        if (MixManager.Instance.CurrentSpawnedMonster.Count.Equals(1)) // 판매 여건이 충분치 않으면 리턴시킴
            return;





        // Walks from the end, so the most recently added monster of the shown type is the one
        // sold; the break limits each call to one sale.
        for (int i = MixManager.Instance.CurrentSpawnedMonster.Count-1; i >= 0; i--)
        {
            if (MixManager.Instance.CurrentSpawnedMonster[i].GetMyTypeIndex().Equals(CurrentConnectedMob.GetMyTypeIndex()))
            {


                Transform MonTR = MixManager.Instance.CurrentSpawnedMonster[i].myTransform;


                ParticleManager.Instance.SpawnSmokeParticle(MonTR.position);
                // Pays the coins before despawning, while the list entry is still in place.
                DataManager.SetCoin(true, MixManager.Instance.CurrentSpawnedMonster[i].ResellCost);

                GameManager.SetDespawn(MonTR);

                // Closes the panel, then rebuilds the grid, HP gauge and supply text for the
                // reduced roster.
                DoDeactive();

                MixDragHandler.Instance.SpawnGridBoxes();
                FightManager.Instance.CheckAndSetPlayerHPGage();

                DictionaryManager.Instance.SetSupplyText();


                break;

            }

        }



    }


    /// <summary>
    /// Selling is offered only when more than one monster is spawned and MixManager counts at least
    /// one of this type.
    /// </summary>
    bool CheckSellTap(int index)

    {

        if (MixManager.Instance.CurrentSpawnedMonster.Count.Equals(1)) // 판매 여건이 충분치 않으면 리턴시킴
            return false;



        if (MixManager.Instance.MobCounts[index] > 0)

            return true;

        else

            return false;

    }




}
