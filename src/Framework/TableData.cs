/// <summary>
/// 战斗AI表的一级数据
/// </summary>
public class NpcData
{
    public int LevelThis;
    public int NeedMoney;
    public int AttackNum;
    public int BloodNum;
    public int Economic;
    public int MoveSpeed;
}

/// <summary>
/// 肉鸽技能
/// </summary>
public class SkillInfo
{
    public int ID;
    public string name;
    public string des1;
    public string des2;
    public string[] addition;
    public string pic;
    public int weight;
    public string an;
}

// 表格工具
namespace TableTool { }
