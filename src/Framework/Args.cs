/// <summary>材料消耗(数量为负表示获得)</summary>
public struct reduceArg
{
    public string kind;
    public int id;
    public int count;
}

/// <summary>材料是否足够的结果</summary>
public struct reduceResultArg
{
    public bool[] allBool;
    public bool isEnough;
}

/// <summary>材料类型(对应 materialInfo.kindId)</summary>
public enum materKind { coin, C2 }

/// <summary>消耗的种类</summary>
public enum MaterialKind { Mat }

/// <summary>升阶信息</summary>
public class riseArg
{
    public bool hasNextLv;
    public bool canRise = false;
    public heroArg consumeHero;
    public heroArg riseHero;
    public heroDesArg des;
    public scoreInfo currRise;
    public scoreInfo nextRise;
}

/// <summary>训练状态</summary>
public enum testState { noTest = 0, testIng = 1, testEnd = 2 }

/// <summary>训练信息</summary>
public class heroTestDes
{
    public testState state;
    public int testAttrId;
}

/// <summary>
/// 搜寻槽状态: Saver 存的 searchIng(已解锁空闲) 与 free 同值, sureHero(已选出功能) 与 select 同值
/// </summary>
public enum astrologyState
{
    unlock = 0,
    free = 1,
    searchIng = 1,
    select = 2,
    sureHero = 2,
    search = 3,
    searchEnd = 4,
}
