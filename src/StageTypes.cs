public enum StageTypes
{
	/// <summary>
	/// 일반 몬스터 전투
	/// </summary>
	Normal = 0,
    /// <summary>
    /// MiddleBoss lies between Normal and Boss, so values grow with stage strength.
    /// </summary>
    MiddleBoss = 1,
    /// <summary>
    /// 보스 전투
    /// </summary>
    Boss = 2,

    BigBoss = 3,
}
