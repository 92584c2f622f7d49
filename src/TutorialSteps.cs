/// <summary>
/// Tutorial states: NONE at 0, then STEP_1 to STEP_5 as 1 to 5.
/// </summary>
public enum TutorialSteps
{
	NONE,
	STEP_1,
	STEP_2,
	STEP_3,
	STEP_4,
	STEP_5
}
