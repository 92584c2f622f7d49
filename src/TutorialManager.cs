using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Runs the first-play tutorial: the hand points at the gacha button until the first cards are
/// bought. Until it is complete, upgrades and selling are refused.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;

    public TutoHand TutoHand;

    public bool CompleteTutorial;
    /// <summary>
    /// Tutorial cards bought in this session; GachaManager ends step 1 on the card after the third.
    /// </summary>
    public int CurrentSpawnedCount;
    public TutorialSteps CurrentSteps;

    [Header("DB String")] string DB_CompleteTutorial = "CompleteTutorial";

    private void Awake()
    {
        Instance = this;
        CompleteTutorial = ObscuredPrefs.GetBool(DB_CompleteTutorial, false);
        CurrentSteps = CompleteTutorial ? TutorialSteps.NONE : TutorialSteps.STEP_1;
    }

    void Start()
    {
        TutoHand.gameObject.SetActive(!CompleteTutorial);
    }

    public void Tuto_1_OnNextSteps()
    {
        CurrentSpawnedCount++;
    }

    /// <summary>
    /// Ends the given step. Step 1 (buying the first cards) is the only one, so ending it completes
    /// the tutorial.
    /// </summary>
    public void DoTutorial(int step)
    {
        if (step.Equals(1))
        {
            CurrentSteps = TutorialSteps.NONE;
            CompleteTutorial = true;
            ObscuredPrefs.SetBool(DB_CompleteTutorial, true);
            TutoHand.gameObject.SetActive(false);
        }
    }
}
