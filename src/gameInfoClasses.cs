/*
 * Plain data holders passed between systems, with no behaviour of their own. searchArg is the
 * record astrologyObj reads: it casts state to astrologyState, and endTimeCallBack matches index
 * against a card's id.
 */
using System.Collections.Generic;

//英雄数据类
public class heroArg {
	public int id;        //唯一ID
	/// <summary>
	/// A long key, kept apart from the int id that the other types use.
	/// </summary>
	public long oneIndex;  //惟一编码id(Sql数据的Key)
	public string heroName;  //名字
	public string heroPic;   //头像
	public string bodyPic;   //身体图片
	public string uiheroPic;    //uiheroPic
	public int attributeTestState;     //属性试探的状态(0:未进行,1:待确定,2:已确定)
	/// <summary>
	/// Only the raw score is stored; the comment above it notes the score is recomputed when read.
	/// </summary>
	public int heroScore;        //英雄得分(保存原始分数,获取时(评定录用)根据经历重新计算)
	public int attributeTestId;  //属性试探的id
	public long attributeEndTime;  //属性试探的结束时间(时间戳)
	public long AllTime;  //面试總時間（沒有經歷才需要算的）
	public int testState;    //品阶的面试状态 0未进行or1请选择品阶or2已选择
	//下面三组字典对应数据库的三个字段 用于存取英雄的成长属性 依次为属性试探（type1、2、3）,吞噬（dev）,属性提升时间
	public Dictionary<int,int> growDic; 
	public Dictionary<int,int> attributeDic;   
	public Dictionary<int,int> attributeUpTimeDic;
	public Dictionary<int,int> devourDic;
}

//英雄描述类(参数说明类)
public class heroDesArg{
	public heroArg heroArg_;
	public heroInfo info;
	public string heroName;
	public string heroPic;
	public string bodyPic;
	public string uiHeroPic;
	public bool isOrder;
	public bool isStar;
	public string herofettersPic;
	public styleInfo style;
	public string heroScore;
	public reduceArg[] reduce;
	public string fullRoad;
	public string simpleRoad;
	/// <summary>
	/// Keyed by attribute number, like the numbered attribute dictionaries on heroInfo.
	/// </summary>
	public Dictionary<int,growInfo> attribute;
	public monsterInfo[] beGoodHero;
    public List<heroInfo[]> fetters;
    public string[] fettersDes;

}

//英雄属性描述类(参数说明类)
public class heroValueDesArg{
	//基础属性
	public Dictionary<int,float> baseValue;
	//吞噬属性
	public Dictionary<int,float> devourValue;
}


//材料数据类
public class materialArg{
	public int id;        //唯一ID
	public int count;     //数量
}


//搜索数据类
public class searchArg{
	public int index; //唯一id编号
	public int state; //状态0未开始1进行中2已结束
	public long endTime; //搜索结束时间戳
	public heroArg hero; //搜索送出去的英雄信息
	/// <summary>
	/// Both arrays of function ids are carried as they are; this class neither fills nor checks
	/// them.
	/// </summary>
	public int[] funcId; //选择的职能功能
    public int[] unSureFuncId;
}
