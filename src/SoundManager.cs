/*
 * Each public method passes one fixed clip to PlayOneShot on the shared SFX source, so sound
 * effects can overlap one another. Other scripts reach the component through the static Instance,
 * which Awake sets. Start applies BGMmuted to the music source and then starts it once.
 */
using UnityEngine;

/// <summary>
/// Plays the background music and every sound effect through one SFX source.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so a later instance replaces an earlier one. It is null until some instance
    /// has awoken, so a call from another object's Awake may find it unset.
    /// </summary>
    public static SoundManager Instance;

    public AudioSource BGMSource;
    public AudioSource SFXSource;
    /// <summary>
    /// This is read only once, in Start, so changing it afterwards neither mutes nor unmutes the
    /// music.
    /// </summary>
    public bool BGMmuted;

    [Header("Clips")]
    public AudioClip ClearBossClip;
    public AudioClip CardArrivedClip;
    public AudioClip CharacterPopupClip;
    public AudioClip ClearNormalStageClip;
    public AudioClip LosedGameClip;
    public AudioClip MeleeHitClip;
    public AudioClip MobSpawnedClip;
    public AudioClip NextStageClip;
    public AudioClip PickCardClip;
    public AudioClip RewardSuccessClip;
    public AudioClip UpgradeSuccessClip;
    public AudioClip ButtonClip;

    /// <summary>
    /// Indexed by the skills' DoSkillSound calls, 0 to 16.
    /// </summary>
    public AudioClip[] SkillClips;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // A muted AudioSource keeps playing silently, so unmuting it later picks the music up
        // where it has got to, not from the start.
        BGMSource.mute = BGMmuted;
        BGMSource.Play();
    }

    public void ClearBoss() { Play(ClearBossClip); }
    /// <summary>
    /// The index goes straight into the array. With 17 clips, index 17 or -1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void DoSkillSound(int index) { Play(SkillClips[index]); }
    public void OnCardArrived() { Play(CardArrivedClip); }
    public void OnCharacterPopup() { Play(CharacterPopupClip); }
    public void OnClearNormalStage() { Play(ClearNormalStageClip); }
    public void OnLosedGame() { Play(LosedGameClip); }
    public void OnMeleeHit() { Play(MeleeHitClip); }
    public void OnMobSpawned() { Play(MobSpawnedClip); }
    public void OnNextStage() { Play(NextStageClip); }
    public void OnPickCard() { Play(PickCardClip); }
    public void OnRewardSuccess() { Play(RewardSuccessClip); }
    public void OnUpgradeSuccess() { Play(UpgradeSuccessClip); }
    public void UI_Button() { Play(ButtonClip); }

    void Play(AudioClip clip)
    {
        // PlayOneShot does not stop what this source is already playing, so rapid calls layer
        // their clips instead of cutting each other off.
        SFXSource.PlayOneShot(clip);
    }
}
