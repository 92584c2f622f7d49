/*
 * Plays one-shot effects for skills, missiles and melee hits. Every public method funnels into
 * Play, which takes a pooled instance and hands it to a coroutine that returns it through
 * GameManager.SetDespawn. The coroutines run on this component, so deactivating or destroying its
 * GameObject stops pending returns and leaves those effects spawned.
 */
using System.Collections;

using EZ_Pooling;

using UnityEngine;

/// <summary>
/// Plays the effect particles: each method spawns its prefab from the pool at the position and
/// puts it back a second later. The prefab of method X is the field XObj.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null for any caller that runs before this object has woken.
    /// </summary>
    public static ParticleManager Instance;

    public Transform Particle_AttackOneArrivedObj,
        Skill_G_6_ArrivedObj,
        Skill_G_7_ArrivedObj,
        Skill_G_9_ArrivedObj,
        Skill_P_9_ArrivedObj,
        Skill_P_10_ArrivedObj,
        Skill_R_6_ArrivedObj,
        SpawnBossChagrgeParticleObj,
        SpawnChargeParticle_Blue_8Obj,
        SpawnChargeParticle_Green_6Obj,
        SpawnChargeParticle_Red_10Obj,
        SpawnChargeParticle_Yellow_7Obj,
        SpawnSkillP_8_PoofObj,
        SpawnSkill_BROWN_10_PoofObj,
        SpawnSkill_B_10_ArrivedObj,
        SpawnSkill_G_10_ArrivedObj,
        SpawnSkill_P_10_ArrivedObj,
        SpawnSkill_Y_10_ArrivedObj,
        SpawnSmokeParticleObj;

    /// <summary>By the index the skills pass (0 to 4).</summary>
    public Transform[] HitParticles;

    /// <summary>By race, (int)MobType % 6.</summary>
    public Transform[] MeleeHitParticles;

    void Awake()
    {
        Instance = this;
    }

    public void Particle_AttackOneArrived(Vector3 pos) { Play(Particle_AttackOneArrivedObj, pos); }
    public void Skill_G_6_Arrived(Vector3 pos) { Play(Skill_G_6_ArrivedObj, pos); }
    public void Skill_G_7_Arrived(Vector3 pos) { Play(Skill_G_7_ArrivedObj, pos); }
    public void Skill_G_9_Arrived(Vector3 pos) { Play(Skill_G_9_ArrivedObj, pos); }
    public void Skill_P_9_Arrived(Vector3 pos) { Play(Skill_P_9_ArrivedObj, pos); }
    public void Skill_P_10_Arrived(Vector3 pos) { Play(Skill_P_10_ArrivedObj, pos); }
    public void Skill_R_6_Arrived(Vector3 pos) { Play(Skill_R_6_ArrivedObj, pos); }
    public void SpawnBossChagrgeParticle(Vector3 pos) { Play(SpawnBossChagrgeParticleObj, pos); }
    public void SpawnChargeParticle_Blue_8(Vector3 pos) { Play(SpawnChargeParticle_Blue_8Obj, pos); }
    public void SpawnChargeParticle_Green_6(Vector3 pos) { Play(SpawnChargeParticle_Green_6Obj, pos); }
    public void SpawnChargeParticle_Red_10(Vector3 pos) { Play(SpawnChargeParticle_Red_10Obj, pos); }
    public void SpawnChargeParticle_Yellow_7(Vector3 pos) { Play(SpawnChargeParticle_Yellow_7Obj, pos); }
    public void SpawnSkillP_8_Poof(Vector3 pos) { Play(SpawnSkillP_8_PoofObj, pos); }
    public void SpawnSkill_BROWN_10_Poof(Vector3 pos) { Play(SpawnSkill_BROWN_10_PoofObj, pos); }
    public void SpawnSkill_B_10_Arrived(Vector3 pos) { Play(SpawnSkill_B_10_ArrivedObj, pos); }
    public void SpawnSkill_G_10_Arrived(Vector3 pos) { Play(SpawnSkill_G_10_ArrivedObj, pos); }
    public void SpawnSkill_P_10_Arrived(Vector3 pos) { Play(SpawnSkill_P_10_ArrivedObj, pos); }
    public void SpawnSkill_Y_10_Arrived(Vector3 pos) { Play(SpawnSkill_Y_10_ArrivedObj, pos); }
    public void SpawnSmokeParticle(Vector3 pos) { Play(SpawnSmokeParticleObj, pos); }

    /// <summary>
    /// An index outside HitParticles throws before anything is spawned, so skills must stay within
    /// the array's length.
    /// </summary>
    public void SpawnHitParticle(Vector3 pos, int index) { Play(HitParticles[index], pos); }
    /// <summary>
    /// The modulo keeps only the race, since MixManager steps a merge up by 6 within one race:
    /// MobType 14 gives 14 % 6 = 2, the same prefab as types 2 and 8.
    /// </summary>
    public void SpawnMeleeHitParticle(MobType type, Vector3 pos) { Play(MeleeHitParticles[(int)type % 6], pos); }

    void Play(Transform prefab, Vector3 pos)
    {
        // Each call starts its own coroutine, so overlapping effects from the same prefab are each
        // put back one second after their own spawn.
        StartCoroutine(DelayDespawn(EZ_PoolManager.Spawn(prefab, pos, Quaternion.identity)));
    }

    IEnumerator DelayDespawn(Transform effect)
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the effect stays out
        // until time runs again.
        yield return new WaitForSeconds(1f);
        GameManager.SetDespawn(effect);
    }
}
