public enum MobSkillType
{
    /// <summary>
    /// NONE is 0, so a skill's sprite and text index is its value - 1. The order follows
    /// Monster.DoSkill and SkillManager's DO_ methods.
    /// </summary>
    NONE,
    A,
    B,
    C,
    D,
    E,
    F,
    G,
    H,
    I,
    J,
    K,
    L,
    M,
    N,
    O,
    P,
    Q,
    R,
    S,
    T,
    U,
    V,
    W,
    X,
    Y,
    Z,
    ZZ,
    ZZZ
}
