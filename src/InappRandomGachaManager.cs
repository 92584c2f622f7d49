/*
 * Shows the result of one random gacha draw for a chosen race. Awake groups the six Race_N_Objs
 * display arrays and the six mob index tables into parallel lists. SetEnable rolls a star tier,
 * picks a mob index from the race's table, shows the matching display object, spawns the mob
 * through MixManager, and fills the star box and name text from that mob's Monster component. The
 * draw routines leave the chosen table position in tempMobIndex, which SetEnable then uses to pick
 * the display object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InappRandomGachaManager : MonoBehaviour
{

    private StarBox myStarBox;
    public Text myNameText;

    public Transform[] Race_1_Objs;
    public Transform[] Race_2_Objs;
    public Transform[] Race_3_Objs;
    public Transform[] Race_4_Objs;
    public Transform[] Race_5_Objs;
    public Transform[] Race_6_Objs;

    int tempMobIndex;

    List<Transform[]> RaceList = new List<Transform[]>();
    List<int[]> indexList = new List<int[]>();

    /// <summary>
    /// Six tables of six mob indexes, selected by race index in Awake's order. Positions 0–1 are
    /// drawn by return3StarIndex, 2–3 by return4StarIndex and 4–5 by return5StarIndex, so each
    /// Race_N_Objs array needs at least six entries.
    /// </summary>
    int[] RED_INDEX = new int[] { 18, 24, 30, 36, 42, 48 };
    int[] YELLOW_INDEX = new int[] { 19, 25, 31, 37, 43, 49 };
    int[] GREEN_INDEX = new int[] { 20, 26, 32, 38, 44, 50 };
    int[] BROWN_INDEX = new int[] { 21, 27, 33, 39, 45, 51 };
    int[] PURPLE_INDEX = new int[] { 22, 28, 34, 40, 46, 52 };
    int[] BLUE_INDEX = new int[] { 23, 29, 35, 41, 47, 53 };

    private void Awake() {
        RaceList.Add(Race_1_Objs);
        RaceList.Add(Race_2_Objs);
        RaceList.Add(Race_3_Objs);
        RaceList.Add(Race_4_Objs);
        RaceList.Add(Race_5_Objs);
        RaceList.Add(Race_6_Objs);

        indexList.Add(RED_INDEX);
        indexList.Add(YELLOW_INDEX);
        indexList.Add(GREEN_INDEX);
        indexList.Add(BROWN_INDEX);
        indexList.Add(PURPLE_INDEX);
        indexList.Add(BLUE_INDEX);
        SetOffAll();
        myStarBox = GetComponent<StarBox>();
    }

    public void SetEnable(int index) {
        SetOffAll();
        int tempMobsIndex = ReturnMobIndex(index);
        // tempMobIndex holds the table position set during ReturnMobIndex, not the mob index. For
        // example, race 1 with a roll of 75 and a coin of 1 gives position 3, spawns index 37 and
        // reads Mobs[31].
        RaceList[index][tempMobIndex].gameObject.SetActive(true);       
        MixManager.Instance.SpawnByIndex(tempMobsIndex);
        int mobIndex = tempMobsIndex - 6;
        Debug.Log(mobIndex);
        Monster mob = MixManager.Instance.Mobs[mobIndex].GetComponent<Monster>();
        myStarBox.SetStars(mob.myStarLevel);
        myNameText.text = mob.myName;
    }

    public void SetDisable() {
        SetOffAll();
        this.gameObject.SetActive(false);
    }

    void SetOffAll() {
        for (int j = 0; j < RaceList.Count; j++) {
            for (int i = 0; i < RaceList[j].Length; i++) {
                RaceList[j][i].gameObject.SetActive(false);
            }
        }
    }

    int ReturnMobIndex(int raceIndex) {
        int chanceDecision = Random.Range(0, 100);
        int returnIndex = 0;

        // The roll runs from 0 to 99: below 60 is a 60% chance, 60–89 a 30% chance and 90–99 a 10%
        // chance. Each tier then picks one of its two positions evenly.
        if (chanceDecision < 60) {
            returnIndex = indexList[raceIndex][return3StarIndex()];
        } else if (chanceDecision >= 60 && chanceDecision < 90) {
            returnIndex = indexList[raceIndex][return4StarIndex()];
        } else {
            returnIndex = indexList[raceIndex][return5StarIndex()];
        }
        return returnIndex;
    }

    int return3StarIndex() {
        int returnIndex = Random.Range(0, 2).Equals(0) ? 0 : 1;
        tempMobIndex = returnIndex;
        return returnIndex;
    }

    int return4StarIndex() {
        int returnIndex = Random.Range(0, 2).Equals(0) ? 2 : 3;
        tempMobIndex = returnIndex;
        return returnIndex;
    }

    int return5StarIndex() {
        int returnIndex = Random.Range(0, 2).Equals(0) ? 4 : 5;
        tempMobIndex = returnIndex;
        return returnIndex;
    }

}
