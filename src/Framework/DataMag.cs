/*
 * Holds data shared between screens in a lazily created BaseInstance: the match entry flag, the
 * selected training slot, the opponent name and the battle lineup. SetLIstIdArray stores the
 * lineup and recomputes AttackNum. CanSet, IsHaveNomalPos and CanSetAKey all check against that
 * stored lineup, so they reflect only what was last passed to it.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 跨界面共享的数据: 赛事入口、训练槽、出战阵容
/// </summary>
public class DataMag : BaseInstance<DataMag>
{
    /// <summary>是否从主界面进入赛事</summary>
    public bool IsMainTo;

    /// <summary>当前选择的训练槽(0~4)</summary>
    public int SetClickIndex { get; set; }

    /// <summary>对手战队名</summary>
    public string EnemyTeamname;

    /// <summary>出战阵容的攻击力总和</summary>
    public int AttackNum;

    /// <summary>出战阵容</summary>
    public List<heroDesArg> SetheroDesArgs = new List<heroDesArg>();

    /// <summary>已上阵的选手(判断重复、位置与羁绊)</summary>
    private List<heroDesArg> lineup = new List<heroDesArg>();

    /// <summary>设置已上阵的选手(null 为清空),并计算攻击力总和</summary>
    public void SetLIstIdArray(List<heroDesArg> heroDesArgs)
    {
        // Null entries are dropped and the list is copied, so later edits to the caller's list do
        // not change the lineup.
        lineup = heroDesArgs == null ? new List<heroDesArg>() : heroDesArgs.Where(h => h != null).ToList();
        // Sums every attribute value of every hero, e.g. attributes {10, 20} and {5} give 35.
        AttackNum = lineup.Sum(h => h.heroArg_.attributeDic.Values.Sum());
    }

    /// <summary>该选手未上阵</summary>
    public bool CanSet(heroDesArg heroDes)
    {
        // Heroes are matched by heroArg_.oneIndex, not by reference.
        return !lineup.Any(h => h.heroArg_.oneIndex == heroDes.heroArg_.oneIndex);
    }

    /// <summary>已有同位置的选手上阵</summary>
    public bool IsHaveNomalPos(heroDesArg heroDes)
    {
        return lineup.Any(h => h.simpleRoad == heroDes.simpleRoad);
    }

    /// <summary>一键上阵: 阵容未满、未上阵且位置空缺</summary>
    public bool CanSetAKey(heroDesArg heroDes)
    {
        // 5 is the full lineup size.
        return lineup.Count < 5 && CanSet(heroDes) && !IsHaveNomalPos(heroDes);
    }

    /// <summary>剩余秒数 → "mm:ss"</summary>
    public string TimeTransformation(long seconds)
    {
        // e.g. 125 → "02:05"; minutes are not capped, so 6000 → "100:00".
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>比赛秒数 → "mm:ss"</summary>
    public string SecondToMinute(int seconds)
    {
        return TimeTransformation(seconds);
    }

    public override void CleanUpData()
    {
    }
}
