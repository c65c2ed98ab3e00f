using UnityEngine;

/// <summary>
/// 英雄信息
/// </summary>
public class HeroInformation
{
    /// <summary>
    /// 英雄头像
    /// </summary>
    Sprite Icon;
    /// <summary>
    /// 英雄阵营
    /// </summary>
    public camp campThis;
    /// <summary>
    /// 英雄职业
    /// </summary>
    public Professional professional;
    /// <summary>
    /// 是否是特殊
    /// </summary>
    public bool IsSpaila;
    /// <summary>
    /// Enemy_Mag makes a fresh instance each init, so counters it doesn't set start at 0.
    /// </summary>
    public int KillNum;
    public int DeathNum;
    public int AuxiliaryNum;
    public int LevelNum;
    public int MoneyNum;
    public int PowerNum;

}
