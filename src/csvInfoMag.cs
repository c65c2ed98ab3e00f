/*
 * Loads game tables from CSV files into singleton caches and serves rows from them. Each
 * CachedCsvFile is async void: it awaits CsvLoader, then keeps only rows whose first cell parses
 * as an integer, or is non-empty for CombatNumerical, converting the remaining columns to typed
 * objects. The lists stay null until the load finishes, so the getters can be used only after
 * that. Most getters index by list position rather than by the ID column; BroadcastContent
 * searches by Num instead. The small classes at the end carry parsed rows, with write-only setters
 * that decode encoded cells.
 */
using System.Collections.Generic;
using Utils;
using UnityEngine;

/// <summary>
/// 用来获取NPC的数据
/// </summary>
public class AiTableConfg : BaseInstance<AiTableConfg>
{
    /// <summary>
    /// Raw rows are kept after parsing, because DataByIndex reads them directly.
    /// </summary>
    private List<string[]> AITable;

    #region 等级花费table
    private List<NpcData> npcDatas;
    #endregion

    //清空数据
    public override void CleanUpData()
    {
    }

    protected override void InitInstance()
    {
        base.InitInstance();
    }

    public async void CachedCsvFile()
    {
        AITable = await CsvLoader.LoadCsvFileList("OtherData/战斗AI.csv");
        npcDatas = new List<NpcData>();
        // Starts at 1 to skip the header row; any later row without an integer first cell is also
        // skipped.
        for (int i = 1; i < AITable.Count; i++)
        {
            int theId = 0;
            if (int.TryParse(AITable[i][0], out theId))
            {
                NpcData theNpc = new NpcData();
                theNpc.LevelThis = theId;
                // int.Parse throws on a blank or non-numeric cost, attack, blood, economy or speed
                // cell.
                theNpc.NeedMoney = int.Parse(AITable[i][1]);
                theNpc.AttackNum = int.Parse(AITable[i][2]);
                theNpc.BloodNum = int.Parse(AITable[i][3]);
                theNpc.Economic = int.Parse(AITable[i][4]);
                theNpc.MoveSpeed = int.Parse(AITable[i][5]);
                npcDatas.Add(theNpc);
            }
        }
    }
    public NpcData GetNpcDataOfIndex(int index)
    {
        // An index past the end returns null; a negative index still throws.
        if (index >= npcDatas.Count)
        {
            return null;
        }
        return npcDatas[index];
    }

    public int DataByIndex(int index)
    {
        // Reads column index of raw row 1, the first row after the header, without a bounds check.
        return int.Parse(AITable[1][index]);
    }


    public int nextNeed(int level)
    {
        return npcDatas[level].NeedMoney;
    }
    /// <summary>
    /// The index argument is not read; this gives the same result as the one-argument overload.
    /// </summary>
    public int nextNeed(int level,int index)
    {
        return npcDatas[level].NeedMoney;
    }
    /// <summary>
    /// Turns an economy value into a level: 300 is taken off first, then each level's NeedMoney in
    /// order, and the first index that drives the rest below zero is returned. Example: costs [100,
    /// 200, 300] with 500 leaves 200, then 100, then -100 at index 1, so the result is 1. With 1000
    /// the rest never goes negative, so it is the count, 3.
    /// </summary>
    public int Economic_(int Economic)
    {
        int level = npcDatas.Count;
        Economic -= 300;
        for (int i = 0; i < npcDatas.Count; i++)
        {
            Economic -= npcDatas[i].NeedMoney;
            if (Economic < 0)
            {
                level = i;
                break;
            }
        }
        return level;
    }
}
public class OthererData
{
    //防御塔的血量值
    public int DefensiveTowersBloodNum;
    //防御塔的攻击数
    public int DefensiveTowersAttack;
    //防御塔的经济收益
    public int DefensiveTowersEconomic;
}
public class BroadcastContent : BaseInstance<BroadcastContent>
{
    private List<string[]> theBroadcastContent;

    private List<BroadcastContentConfg> broadcastContentConfgs;
    protected override void InitInstance()
    {
        base.InitInstance();
    }

    public async void CachedCsvFile()
    {
        theBroadcastContent = await CsvLoader.LoadCsvFileList("OtherData/BroadcastContent.csv");
        broadcastContentConfgs = new List<BroadcastContentConfg>();
        // Starts at row 0; a header is dropped by the integer check on its first cell.
        for (int i = 0; i < theBroadcastContent.Count; i++)
        {
            int idnum;
            if (int.TryParse(theBroadcastContent[i][0], out idnum))
            {
                BroadcastContentConfg broadcastContentConfg = new BroadcastContentConfg();
                broadcastContentConfg.Num = idnum;
                // One cell holds several lines separated by '*'.
                broadcastContentConfg.BroadcastContent = theBroadcastContent[i][1].Split('*');
                broadcastContentConfg.TriggeringEvent = theBroadcastContent[i][2];
                broadcastContentConfg.Content = theBroadcastContent[i][3];
                broadcastContentConfgs.Add(broadcastContentConfg);
            }
        }
    }

    public BroadcastContentConfg GetBroadcastContentConfg(int num)
    {
        // A linear search where the first matching Num wins; an unknown number returns null.
        foreach (var item in broadcastContentConfgs)
        {
            if (item.Num == num)
            {
                return item;
            }
        }
        return null;
    }

    public override void CleanUpData()
    {
    }
}

public class BroadcastContentConfg
{
    public int Num;   //编号
    public string[] BroadcastContent;  //播报内容
    public string TriggeringEvent;      //触发事件
    public string Content;              //内容
}
public class ByInformation
{
    /// <summary>
    /// 用编号
    /// </summary>
    public string Infoindex;
    /// <summary>
    /// heroArg + 文案
    /// </summary>
    public List<heroDesArg> heroArgs;
}
public class CombatNumerical : BaseInstance<CombatNumerical>
{
    private List<string[]> TheMainData;

    private List<CombatNumericalData> combatNumericalDatas;
    protected override void InitInstance()
    {
        base.InitInstance();
    }
    public async void CachedCsvFile()
    {
        TheMainData = await CsvLoader.LoadCsvFileList("OtherData/战斗数值.csv");
        combatNumericalDatas = new List<CombatNumericalData>();
        foreach (var item in TheMainData)
        {
            // Any row with a non-empty first cell is kept, and its next five cells are parsed as
            // floats.
            if (!string.IsNullOrEmpty(item[0]))
            {
                CombatNumericalData combatNumericalData = new CombatNumericalData();
                combatNumericalData.Pos = item[0];
                combatNumericalData.TheCompressive = float.Parse(item[1]);
                combatNumericalData.Operation = float.Parse(item[2]);
                combatNumericalData.Consciousness = float.Parse(item[3]);
                combatNumericalData.Development = float.Parse(item[4]);
                combatNumericalData.Judge = float.Parse(item[5]);
                combatNumericalDatas.Add(combatNumericalData);
            }
        }
    }

    public override void CleanUpData()
    {
    }
}
public class CombatNumericalData
{
    public string Pos { get; set; }
    public float TheCompressive { get; set; }
    public float Operation { get; set; }
    public float Consciousness { get; set; }
    public float Development { get; set; }
    public float Judge { get; set; }
}

public class SkillInfoConfg : BaseInstance<SkillInfoConfg>
{
    private List<string[]> TheMainData;
    private List<SkillInfo> skillInfos;
    /// <summary>
    /// 3个随机技能Info
    /// </summary>
    private SkillInfo[] skillInfosArray;
    /// <summary>
    /// 随机属性的数据存储
    /// </summary>
    private List<string[]> roughLikeInfosLIst;
    private List<RoughLikeInfo> roughLikeInfos;


    protected override void InitInstance()
    {
        base.InitInstance();
    }
    public async void CachedCsvFile()
    {
        skillInfos = new List<SkillInfo>();
        TheMainData = await CsvLoader.LoadCsvFileList("OtherData/skillInfo.csv");
        foreach (var item in TheMainData)
        {
            int theId;
            if (int.TryParse(item[0], out theId))
            {
                SkillInfo theSkillInfo = new SkillInfo();
                theSkillInfo.ID = theId;
                theSkillInfo.name = item[1];
                theSkillInfo.des1 = item[2];
                theSkillInfo.des2 = item[3];
                // The addition cell is split on '_' into strings and left unparsed.
                theSkillInfo.addition = item[4].Split('_');
                theSkillInfo.pic = item[5];
                theSkillInfo.weight = int.Parse(item[6]);
                theSkillInfo.an = item[7];
                skillInfos.Add(theSkillInfo);
            }
        }
        // The skill rows are parsed, so the raw table is emptied before the second file loads.
        TheMainData.Clear();
        //存储随机的属性
        roughLikeInfosLIst = await CsvLoader.LoadCsvFileList("OtherData/roughlikeInfo.csv");
        roughLikeInfos = new List<RoughLikeInfo>();
        foreach (var item in roughLikeInfosLIst)
        {
            int theId;
            if (int.TryParse(item[0], out theId))
            {
                RoughLikeInfo theRoughLikeInfo = new RoughLikeInfo();
                theRoughLikeInfo.ID = theId;
                theRoughLikeInfo.attribute1 = item[1];
                theRoughLikeInfo.attribute2 = item[2];
                roughLikeInfos.Add(theRoughLikeInfo);
            }
        }
    }
    /// <summary>
    /// Takes two list positions in the form "a_b": attribute1 comes from entry a and attribute2
    /// from entry b. Example: "0_2" pairs the first entry's attribute1 with the third entry's
    /// attribute2. These are positions, not ID values.
    /// </summary>
    public RoughLikeInfo roughLikeInfo(string str)
    {
        RoughLikeInfo theLike = new RoughLikeInfo();
        string[] thestr = str.Split('_');
        theLike.attribute1 = roughLikeInfos[int.Parse(thestr[0])].attribute1;
        theLike.attribute2 = roughLikeInfos[int.Parse(thestr[1])].attribute2; ;
       
        return theLike;
    }
    /// <summary>
    /// 随机获取的3条技能
    /// </summary>
    /// <returns></returns>
    public SkillInfo[] RandomGet()
    {
        // A new array is made on every call, so earlier results keep their contents.
        skillInfosArray = new SkillInfo[3];
        for (int i = 0; i < 3; i++)
        {
            // Three independent uniform draws, so the same skill can appear more than once; the
            // weight column is not read here. Random.Range with int bounds excludes the upper
            // bound, so every index is valid unless the list is empty.
            skillInfosArray[i] = skillInfos[UnityEngine.Random.Range(0, skillInfos.Count)];
        }
        return skillInfosArray;
    }

    public SkillInfo RandomGetOne()
    {
        // One uniform draw; with an empty list, Range(0, 0) returns 0 and the indexer throws.
        return skillInfos[UnityEngine.Random.Range(0, skillInfos.Count)];
    }

    public override void CleanUpData()
    {
    }
}
public class RoughLikeInfo
{
    /// <summary>
    /// 用来随机属性
    /// </summary>
    public int ID;
    /// <summary>
    /// 用来随机属性
    /// </summary>
    public string attribute1;
    public string attribute2;
}
public class TeamName : BaseInstance<TeamName>
{
    private List<string[]> TheMainData;

    private List<TheTeamNameData> teamNameDatas;
    public override void CleanUpData()
    {
    }
    public async void CachedCsvFile()
    {
        TheMainData = await CsvLoader.LoadCsvFileList("OtherData/战队名.csv");
        teamNameDatas = new List<TheTeamNameData>();
        foreach (var item in TheMainData)
        {
            int ID;
            if (int.TryParse(item[0], out ID))
            {
                TheTeamNameData TheTeamNameData = new TheTeamNameData();
                TheTeamNameData.ID = ID;
                TheTeamNameData.TheTextContent = item[1];
                teamNameDatas.Add(TheTeamNameData);
            }
        }
    }

    /// <summary>
    /// The index is a list position, not the ID column.
    /// </summary>
    public string GetName(int index)
    {
        return teamNameDatas[index].TheTextContent;
    }
}
public class TheTeamNameData
{
    public int ID { get; set; }
    public string TheTextContent { get; set; }
}

public class TheLive : BaseInstance<TheLive>
{
    private List<string[]> TheMainData;

    private List<TheLiveData> liveDatas;

    protected override void InitInstance()
    {
        base.InitInstance();
    }
    public async void CachedCsvFile()
    {
        TheMainData = await CsvLoader.LoadCsvFileList("OtherData/队内实况.csv");
        liveDatas = new List<TheLiveData>();
        foreach (var item in TheMainData)
        {
            int num;
            if (int.TryParse(item[0], out num))
            {
                TheLiveData theLiveData = new TheLiveData();
                theLiveData.ID = num;
                theLiveData.TheTextContent = item[1];
                theLiveData.TheTriggerCondition = item[2];
                theLiveData.TriggeringRole = item[3];
                liveDatas.Add(theLiveData);
            }
        }
    }

    public TheLiveData GetBroadcastContentConfg(int num)
    {
        // Returns the row at list position num, whatever its ID.
        return liveDatas[num];
    }

    public override void CleanUpData()
    {
    }
}

public class TheLiveData
{
    public int ID { get; set; }
    public string TheTextContent { get; set; }
    public string TheTriggerCondition { get; set; }
    public string TriggeringRole { get; set; }
}
public class TheMainNumerical : BaseInstance<TheMainNumerical>
{
    private List<string[]> TheMainData;

    private List<TheMainNumericalConfg> theMainNumericalConfgs;
    protected override void InitInstance()
    {
        base.InitInstance();
    }
    public async void CachedCsvFile()
    {
        TheMainData = await CsvLoader.LoadCsvFileList("OtherData/主线数值.csv");
        theMainNumericalConfgs = new List<TheMainNumericalConfg>();
        foreach (var item in TheMainData)
        {
            int num;
            if (int.TryParse(item[0], out num))
            {
                TheMainNumericalConfg TheMainNumericalConfg = new TheMainNumericalConfg();
                TheMainNumericalConfg.ID = num;
                TheMainNumericalConfg.AttackNum = int.Parse(item[1]);
                TheMainNumericalConfg.OnASingle = int.Parse(item[2]);
                TheMainNumericalConfg.InASingle = int.Parse(item[3]);
                TheMainNumericalConfg.AWild = int.Parse(item[4]);
                TheMainNumericalConfg.UnderTheRoad = int.Parse(item[5]);
                TheMainNumericalConfg.Auxiliary = int.Parse(item[6]);
                TheMainNumericalConfg.Reward = item[7];
                TheMainNumericalConfg.LevelName = item[8];
                TheMainNumericalConfg.Victory = item[9];
                TheMainNumericalConfg.File = item[10];
                theMainNumericalConfgs.Add(TheMainNumericalConfg);
            }
        }
    }

    public TheMainNumericalConfg GetBroadcastContentConfg(int num)
    {
        return theMainNumericalConfgs[num];
    }
    /// <summary>
    /// Splits AttackNum among five shares in proportion to their values. indexNum 0 to 4 picks
    /// OnASingle, InASingle, AWild, UnderTheRoad or Auxiliary; any other value leaves the share at
    /// 0 and returns 0. Example: AttackNum 1000 with shares 10, 20, 30, 20, 20 sums to 100;
    /// indexNum 2 gives 30/100 = 0.3, and 300 is returned.
    /// </summary>
    public int GetBroadcastContentConfg(int num, int indexNum)
    {
        float percentage = 0;
        int theTime = theMainNumericalConfgs[num].InASingle + theMainNumericalConfgs[num].AWild + theMainNumericalConfgs[num].OnASingle + theMainNumericalConfgs[num].UnderTheRoad + theMainNumericalConfgs[num].Auxiliary;
        switch (indexNum)
        {
            case 0:
                 percentage = (float)theMainNumericalConfgs[num].OnASingle / theTime;
                break;
            case 1:
                percentage = (float)theMainNumericalConfgs[num].InASingle / theTime;
                break;
            case 2:
                percentage = (float)theMainNumericalConfgs[num].AWild / theTime;
                break;
            case 3:
                percentage = (float)theMainNumericalConfgs[num].UnderTheRoad / theTime;
                break;
            case 4:
                percentage = (float)theMainNumericalConfgs[num].Auxiliary / theTime;
                break;
        }
        // The cast truncates toward zero, so the five results can add up to less than AttackNum.
        return (int)(theMainNumericalConfgs[num].AttackNum * percentage);
    }

    public override void CleanUpData()
    {
    }
}

public class TheMainNumericalConfg
{
    public int ID { get; set; }
    public int AttackNum { get; set; }
    public int OnASingle { get; set; }
    public int InASingle { get; set; }
    public int AWild { get; set; }
    public int UnderTheRoad { get; set; }
    public int Auxiliary { get; set; }
    public string Reward { get; set; }
    public string LevelName { get; set; }
    public string Victory { get; set; }
    public string File { get; set; }
}
public class TrainingConfgMag : BaseInstance<TrainingConfgMag>
{
    private List<string[]> TrainingTable;

    private List<TrainingConfgData> trainingConfgDatas;

    public async void CachedCsvFile()
    {
        TrainingTable = await CsvLoader.LoadCsvFileList("OtherData/训练花费.csv");
        trainingConfgDatas = new List<TrainingConfgData>();
        // Skips the header row, then any row whose first cell is not an integer.
        for (int i = 1; i < TrainingTable.Count; i++)
        {
            int theId = 0;
            if (int.TryParse(TrainingTable[i][0], out theId))
            {
                TrainingConfgData trainingConfgData = new TrainingConfgData();
                trainingConfgData.TheNumberOf = theId;
                // Both the training data and the cost cells are decoded into reduceArg arrays by
                // GameTools.splitReduce.
                trainingConfgData.TheTrainingData = GameTools.splitReduce(TrainingTable[i][1]);
                trainingConfgData.cost = GameTools.splitReduce(TrainingTable[i][2]);
                trainingConfgData.time = int.Parse(TrainingTable[i][3]);
                trainingConfgDatas.Add(trainingConfgData);
            }
        }
    }

    public TrainingConfgData GetDataByIndex(int index)
    {
        return trainingConfgDatas[index];
    }

    public override void CleanUpData()
    {
    }
}

public class TrainingConfgData
{
    public int TheNumberOf;
    public reduceArg[] TheTrainingData;
    public reduceArg[] cost;
    public int time;
}
//品阶信息类
public class qualityInfo{
	//唯一ID
	public int id{get;set;}
	//对应属性
	public Dictionary<int,Dictionary<int,int>> m_attribute;
	public string attribute1{
		set{
			if(m_attribute==null){
				m_attribute = new Dictionary<int,Dictionary<int,int>>();
			}
			// Only attribute1 creates the outer dictionary, so it must be set first; repeating any
			// of these setters throws on the duplicate key.
			m_attribute.Add(1,GameTools.splitFunc2(value));
		}
	}
	public string attribute2{set{
			m_attribute.Add(2,GameTools.splitFunc2(value));
		}}
	public string attribute3{set{
			m_attribute.Add(3,GameTools.splitFunc2(value));
		}}
	public string attribute4{set{
			m_attribute.Add(4,GameTools.splitFunc2(value));
		}}
	public string attribute5{set{
			m_attribute.Add(5,GameTools.splitFunc2(value));
		}}
}



//公开招募线索信息类
public class recruitLineInfo{
	//唯一ID
	public int id{get;set;}
	//提示文本
	public string line{get;set;}
}


//评分信息类
public class scoreInfo{
	//唯一ID
	public int id{get;set;}
	//对应档次
	public int score{get;set;}
	//描述
	public string des{get;set;}
	//需求
	public reduceArg[] m_need;
	public string need{
		set{
			// The requirement cell becomes a reduceArg array through GameTools.splitReduce.
			m_need = GameTools.splitReduce(value) ;
		}
	}
}


//战斗风格信息类
public class styleInfo{
	//唯一ID
	public int id{get;set;}
	//风格类型名
	public string styleName{get;set;}
	//头像
	public string pic{get;set;}
	//风格克制数值
	public float[] m_effect;
	public string effect{
		set{
			// Parsed as floats, unlike the integer arrays in the other classes.
			m_effect =  Tools.transArrF(value,'_') ;
		}
	}
    //风格描述
    public string des { get; set; }
}
