using System.Collections;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using EZ_Pooling;

using UnityEngine;

/// <summary>
/// Keeps the player's units: spawns them from the prefabs, counts them by type, merges two of one
/// type into the next level and saves the field as a list of types.
/// </summary>
public class MixManager : MonoBehaviour
{

    public static MixManager Instance;

    /// <summary>
    /// E-grade prefabs (MobType 0-5), index = race.
    /// </summary>
    public Transform[] E_Mobs;

    /// <summary>
    /// Prefabs of MobType 6-59 at index type - 6.
    /// </summary>
    public Transform[] Mobs;

    public List<Monster> CurrentSpawnedMonster = new List<Monster>();

    /// <summary>
    /// Units on the field, one count a MobType.
    /// </summary>
    public int[] MobCounts = new int[60];

    const string DB_SavedMobs = "SavedMobs";



    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Respawns the saved units a frame later, once every Start has run (UpgradeManager's writes the
    /// race bonuses they take).
    /// </summary>
    IEnumerator Start()
    {
        yield return null;

        string saved = ObscuredPrefs.GetString(DB_SavedMobs, "");

        if (saved.Length < 1)
            yield break;

        string[] types = saved.Split(',');
        for (int i = 0; i < types.Length; i++)
            SpawnByIndex(int.Parse(types[i]));
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
            SaveAllMonstersToDB();
    }

    void OnApplicationQuit()
    {
        SaveAllMonstersToDB();
    }



    #region -=-=-=-=-=-=-= List and counts

    public void AddOnMobList(Monster mob)
    {
        CurrentSpawnedMonster.Add(mob);
    }

    public void RemoveOnMobList(Monster mob)
    {
        CurrentSpawnedMonster.Remove(mob);
    }

    public void AddMobCount(int type, bool isAdd)
    {
        MobCounts[type] += isAdd ? 1 : -1;
    }

    #endregion



    #region -=-=-=-=-=-=-= Spawn

    Transform ReturnPrefab(int type)
    {
        return type < 6 ? E_Mobs[type] : Mobs[type - 6];
    }

    public Monster ReturnCorrectMob(int type)
    {
        return ReturnPrefab(type).GetComponent<Monster>();
    }

    /// <summary>
    /// The card gacha's unit: the E-grade unit of that race.
    /// </summary>
    public void SpawnByRandomGacha(int race)
    {
        SpawnByIndex(race);
    }

    /// <summary>
    /// Monster.OnSpawned joins the list and counts, parents itself under the head and takes its lane.
    /// </summary>
    public void SpawnByIndex(int type)
    {
        Vector3 pos = FightManager.Instance.playerHeadObj.myTransform.position + Vector3.right * Random.Range(-1.5f, 0.5f);

        EZ_PoolManager.Spawn(ReturnPrefab(type), pos, Quaternion.identity);

        DictionaryManager.Instance.SetSupplyText();
        MixDragHandler.Instance.SpawnGridBoxes();
    }

    #endregion



    /// <summary>
    /// Two units of one type below the S grade become one of type + 6 (same race, next level).
    /// OnTransformingStart lowers each count once; the despawn then leaves it alone.
    /// </summary>
    public void MixMobs(int type)
    {
        if (type >= 54 || MobCounts[type] < 2)
            return;

        int found = 0;
        for (int i = CurrentSpawnedMonster.Count - 1; i >= 0 && found < 2; i--)
        {
            Monster mob = CurrentSpawnedMonster[i];

            if (mob.GetMyTypeIndex() != type)
                continue;

            mob.OnTransformingStart();
            GameManager.SetDespawn(mob.myTransform);
            found++;
        }

        SpawnByIndex(type + 6);
    }

    public void ReInitAll()
    {
        for (int i = 0; i < CurrentSpawnedMonster.Count; i++)
            CurrentSpawnedMonster[i].Init(true);
    }

    /// <summary>
    /// Applies the race bonuses UpgradeManager has just written. A living unit's health rises by
    /// what its max health gained.
    /// </summary>
    public void SetAllDamageUpgrade()
    {
        for (int i = 0; i < CurrentSpawnedMonster.Count; i++)
        {
            Monster mob = CurrentSpawnedMonster[i];
            float oldMax = mob.TempMaxHealth;

            mob.SetRaceBonus();

            if (mob.isAlive)
                mob.health += mob.TempMaxHealth - oldMax;
        }

        FightManager.Instance.CheckAndSetPlayerHPGage();
    }

    /// <summary>
    /// Saves the MobType of every unit on the field as one string, e.g. "3,3,8".
    /// </summary>
    public void SaveAllMonstersToDB()
    {
        string[] types = new string[CurrentSpawnedMonster.Count];
        for (int i = 0; i < types.Length; i++)
            types[i] = CurrentSpawnedMonster[i].GetMyTypeIndex().ToString();

        ObscuredPrefs.SetString(DB_SavedMobs, string.Join(",", types));
    }

}
