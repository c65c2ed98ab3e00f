/// <summary>阵营: 我方(蓝方)为默认值</summary>
public enum camp
{
    /// <summary>
    /// Red and neutral follow blue; any value other than blueCamp is sent to the red lists by
    /// Solider_Death.
    /// </summary>
    blueCamp = 0,
    redCamp = 1,
    neutral = 2,
    /// <summary>
    /// blue, WoState and Player are aliases for blueCamp (0) and compare equal to it; Tower_Death
    /// compares thisCamp with camp.Player to decide the match result.
    /// </summary>
    blue = blueCamp,
    WoState = blueCamp,
    Player = blueCamp,
}

/// <summary>阵营(行为树)</summary>
public enum Camp { Blue, Red }

/// <summary>职业/分路: 1~5 为五个位置,1~3 为三条兵线</summary>
public enum Professional
{
    AnEmptyPlace = 0,
    OnTheRoad = 1,
    /// <summary>
    /// Values 1–3 become lane indices 0–2 in Solider_Walk through professional_ - 1, so TheMiddle
    /// (2) walks route 1.
    /// </summary>
    TheMiddle = 2,
    UnderTheRoad = 3,
    Auxiliary = 4,
    AWild = 5,
    /// <summary>
    /// Creeps and the members after it have no explicit values, so they continue from AWild: Creeps
    /// 6, dragon 7, BigDragon 8, TheFrontTeethTower 9, Crystal 10.
    /// </summary>
    Creeps,
    dragon,
    BigDragon,
    TheFrontTeethTower,
    Crystal,
}

/// <summary>单位种类: 防御塔为 0</summary>
public enum IsCreeps { Tower = 0, soldiers, hero, IsCreepTrue, dragon }

/// <summary>单位状态</summary>
public enum Status { Idle = 0, Spawn, Walk, Attack, Death }

/// <summary>AI 战术: 红方随机取前三种</summary>
public enum AttackScenarios { conservative = 0, balance = 1, radical = 2, PushTheTower = 3 }

/// <summary>打野支援的方向</summary>
public enum WildSupport { AWildArea = 0, OnTheRode, OnMiddle, UnderRode }

/// <summary>是否走出本路前方的防御塔</summary>
public enum OutOfTheTowerAtTheFront { noValue = 0, isOutTower, isNotOutTower, nOTout }

/// <summary>塔下是否有敌方小兵</summary>
public enum IsHaveSoldiersUnderTheTower { NoHave = 0, IsHave }

/// <summary>塔下是否有英雄(也表示正被攻击)</summary>
public enum IsHaveHeroUnderTheTower { NoHave = 0, IsHave }

/// <summary>是否处于己方防御塔保护下</summary>
public enum WhetherUnderTowerProtection { IsNot = 0, IsTrue }

/// <summary>消息名(与广播的字符串相同)</summary>
public enum MessengerEventDefine { GameOverAi, CombatDataChange }

/// <summary>行为树单位的状态</summary>
public enum StatusType { Idle = 0, Walk }

/// <summary>行为树单位的种类</summary>
public enum IScreeps { Tower = 0, soldiers, hero, creeps }

/// <summary>是否在防御塔下</summary>
public enum WhetherUnderTheTower { IsNot = 0, IsTrue }
