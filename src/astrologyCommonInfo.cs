/*
 * Config row classes whose write-only string properties parse raw table text into typed fields
 * through splitter helpers, plus the argument object for astrology scroll cells.
 */
using Spine.Unity;
using System.Collections.Generic;
public class astrologyFuncInfo
{
    public int id { get; set; }
    public string funcName { get; set; }   //说明
    public string des { get; set; }
    public Dictionary<int, int> m_pos;
    /// <summary>
    /// pos is write-only: assigning the raw string replaces m_pos with the parsed dictionary, and
    /// readers use m_pos.
    /// </summary>
    public string pos
    {
        set { m_pos = GameTools.splitFunc2(value); }
    }
    public Dictionary<int, int> m_up;
    public string up
    {
        set { m_up = GameTools.splitFunc2(value); }
    }

    public Dictionary<int, int> m_quality;
    public string quality
    {
        set { m_quality = GameTools.splitFunc2(value); }
    }

    public int prop { get; set; }
}





public class astrologyInfo
{
    public int id { get; set; }
    public string dialog { get; set; }      //对话
    public reduceArg[] m_unLock;
    /// <summary>
    /// Assigning the unlock string replaces m_unLock with the reduceArg array parsed by
    /// splitReduce.
    /// </summary>
    public string unLock
    {
        set { m_unLock = GameTools.splitReduce(value); }
    }
    public string icon { get; set; }
    public int init { get; set; }
}

/// <summary>
/// 缘分组合
/// </summary>
public class fettersInfo
{
    public int id { get; set; }
    public string groupName { get; set; }   //缘分名称
    public string pic { get; set; }  //图片id
    public int[] m_groupHero;
    /// <summary>
    /// The raw string is split on '_' into hero ids here and into floats for groupEffect.
    /// </summary>
    public string groupHero {
        set { m_groupHero = Tools.transArr(value, '_'); }
    }
    public string des { get; set; }   //描述
    public float[] m_groupEffect;
    public string groupEffect {
        set { m_groupEffect = Tools.transArrF(value, '_'); }
    }
}

/// <summary>
/// 培养得分
/// </summary>
public class growInfo
{
    public int id { get; set; }
    public string growName { get; set; }   //培养名称
    public string pic { get; set; }  //图片资源
    //最终结算属性值
    public float growValue { get; set; }
    public int score { get; set; }

}

/// <summary>
/// Bundles the row, search arguments and cell width for one astrology scroll cell.
/// </summary>
public class astrologyCellDataArg
{
    public float sizeW;
    public astrologyInfo info;
    public searchArg arg;
}
