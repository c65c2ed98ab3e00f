/*
 * Keeps one shared index of the battle scene (lane buildings, jungle creeps, dragons and the two
 * hero teams), runs the match clock, holds both sides' skill bonuses and answers the AI's target
 * queries. Awake walks the scene hierarchy once: FindTheChildNode fills the name lookup and the
 * jungle and dragon lists, AddChildToList gathers heroes, and GetListTran builds each camp's three
 * lane lists from a shared base, the Menya children and the lane children. InitializeThe resets
 * every tower and creep and starts the clock, which Update advances to spawn dragons and switch
 * ActionPlan's attack scenarios at fixed game times. GetSkills (driven by the SkillsToSend
 * message) and setEnemySkill add skill values to the plain and _R bonus fields and move OddsValue,
 * and SkillsInit zeroes them and must run before the first GetSkills because it creates
 * SkillLevel. The query methods pick a list by camp and role, then scan it, mostly from the end,
 * for living entries.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;
using GameFrameWork;
using ks.Core;
using System;
/*
 *  这个类是战斗的所有组件管理
 * 这里包括了战斗的 所有建筑物 野区 英雄
 */
public class AllBuildMag : BaseMonoInstance<AllBuildMag>
{
    /// <summary>
    /// One inner list per child of RouteGam, holding that child's own children in hierarchy order;
    /// GetRoute fills it and GetBuildOfIndex reads it by route and point index.
    /// </summary>
    List<List<Transform>> RouteS;
    /// <summary>
    /// Maps a GameObject name to its AllAttribute. Only the first object found under a name is
    /// kept, so a later object with the same name is never indexed and never reaches the jungle or
    /// dragon lists.
    /// </summary>
    Dictionary<string, AllAttribute> PosDic;
    //蓝色阵营某一路的建筑物
    List<AllAttribute> B_OnTheRoad_Build;
    //蓝色阵营中间的建筑物
    List<AllAttribute> B_Central_Build;
    //蓝色阵营在下面的建筑物
    List<AllAttribute> B_TheRoad_Build;
    //红色阵营上面的建筑物
    List<AllAttribute> R_OnTheRoad_Build;
    //红色阵营中间的建筑物
    List<AllAttribute> R_Central_Build;
    //红色阵营下面的建筑物
    List<AllAttribute> R_TheRoad_Build;
    //蓝色阵营的野区
    List<AllAttribute> B_AWild_Area;
    //红色阵营的野区
    List<AllAttribute> R_AWild_Area;
    //巨龙
    List<AllAttribute> Dragons;
    //我们的英雄
    public List<AllAttribute> OurTeamHero;
    //敌人的英雄
    public List<AllAttribute> OtherTeamHero;
    //计时器
    public float  TimeNum;
    /// <summary>
    /// Game-time accumulator used only at normal speed: it grows by five times the frame time, and
    /// when it reaches 1 it is reset to 0 and GameTimeAI is broadcast.
    /// </summary>
    float OneSecond;
    //游戏是否开始
    bool  ISGameStart;
    //判断两个时期
    bool metaphase;
    /// <summary>
    /// Together with metaphase, a one-shot latch so the switch at 420 and at 700 game seconds runs
    /// only once per match; InitializeThe clears both.
    /// </summary>
    bool  anaphase;
    //是否孵化大龙
    bool IsBigDrag;
    //是否孵化小龙
    bool  IsDrage;
    //游戏是否进行
    public bool IsGameing = false;
    //游戏是否暂停
    public bool Zanting = false;
    //判断是否是这边的胜率高
    private bool IsOurAttackMore = false;
    //每秒获取战区币的值
    private float ASecondIncome = 0;
    //每秒获得战区币
    public int ASecondIncomeMonery;
    /// <summary>
    /// 技能加成区块
    /// </summary>
    //我方英雄的攻击力
    public LargeValue AddAttack;
    //我方提供攻击力的倍数
    public double AttackDouble;
    //每次升级的方法
    public LargeValue EvenryUpLevelAttack;
    //杀死将获得的攻击力
    public LargeValue EveryKillAttack;
    //我方英雄的总血量
    public LargeValue AllPlayerAddBlood;
    // 我方英雄的总血量的倍数
    public double AllPlayerAddBloodproportion;
    //每次升级提供的血量
    public LargeValue EveryUpLevelAddBlood;
    //每次杀人提供的血量
    public LargeValue EveryKillAddBlood;
    //全体攻速加成
    public float EvenryPlayerToSpeedUp;
    //每次升级提高移速
    public float EventUplevelToSpeedUp;
    //每次击杀提高移速
    public float EveryKillToSpeedUp;
    //每个阳光建筑生产速度
    public float EverySunshiGetSpeed;
    //每个晶体建筑生产速度
    public float EvenryShengyuGetSpeed;
    //每秒回复的血量
    public float GetHhuifuBlood;
    //每秒获得的血量
    public float GetBloodEverySecond;
    //每秒获得的战区币
    public int EvenySecondGetMonery;
    //击杀获得的赏金
    public int KillBounty;
    //对敌人血量百分比超过50%提高的伤害
    public double LossesBonusDamage;
    //对伤血量百分比低于50%伤害提高
    public double BonusToResidualDamage;
    //每损失10%  伤害百分比
    public double EveryLossDamage;
    //敌方英雄的攻击力
    public LargeValue AddAttack_R;
    //敌方提供攻击力的倍数
    public double AttackDouble_R;
    //每次升级的方法
    public LargeValue EvenryUpLevelAttack_R;
    //杀死将获得的攻击力
    public LargeValue EveryKillAttack_R;
    //敌方英雄的总血量
    public LargeValue AllPlayerAddBlood_R;
    // 敌方英雄的总血量的倍数
    public double AllPlayerAddBloodproportion_R;
    //每次升级提供的血量
    public LargeValue EveryUpLevelAddBlood_R;
    //每次杀人提供的血量
    public LargeValue EveryKillAddBlood_R;
    //全体攻速加成
    public float EvenryPlayerToSpeedUp_R;
    //每次升级提高移速
    public float EventUplevelToSpeedUp_R;
    //每次击杀提高移速
    public float EveryKillToSpeedUp_R;
    //每个阳光建筑生产速度
    public float EverySunshiGetSpeed_R;
    //每个晶体建筑生产速度
    public float EvenryShengyuGetSpeed_R;
    //每秒回复的血量
    public float GetHhuifuBlood_R;
    //每秒获得的血量
    public float GetBloodEverySecond_R;
    //每秒获得的战区币
    public int EvenySecondGetMonery_R;
    //击杀获得的赏金
    public int KillBounty_R;
    //对敌人血量百分比超过50%提高的伤害
    public double LossesBonusDamage_R;
    //对伤血量百分比低于50%伤害提高
    public double BonusToResidualDamage_R;
    //每损失10%  伤害百分比
    public double EveryLossDamage_R;

    /// <summary>
    /// Backing value for OddsValue; write through the property so the clamp and the UI broadcast
    /// happen.
    /// </summary>
    private float OddsValue_;
    //胜率 0 - 100%
    //胜率的范围在1~99之间
    public float OddsValue
    {
        get { return OddsValue_; }
        set
        {
            // The clamp applies only at the ends: 0 or less becomes 1, 100 or more becomes 99,
            // anything in between is stored as given. Example: 98 plus a skill's 3 gives 101,
            // stored as 99.
            OddsValue_ = value;
            if (OddsValue_ <= 0)
                OddsValue_ = 1;
            // The broadcast is sent on every write, even when the clamped value did not change.
            if (OddsValue_ >= 100)
                OddsValue_ = 99;
            //提交给UI显示
            Messenger.Broadcast("ChangeOddsValue");
        }
    }
    //判断是否是这边的胜率高
    public bool IsOurAttackMoreValue
    {
        get { return IsOurAttackMore; }
        set { IsOurAttackMore = value; }
    }
    /// <summary>
    /// One AlredyGet per skill ID our side has picked, with how many times it was picked;
    /// SkillsInit creates the list, so GetLevelOfSkill needs SkillsInit to have run first.
    /// </summary>
    public List<AlredyGet> SkillLevel;
    /// <summary>
    /// The order of steps matters: the lists must exist before the hierarchy walks, and
    /// FindTheChildNode must fill PosDic before GetListTran looks up F2 and F7 there.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        //监听发放技能
        Messenger.AddListener<SkillInfo>("SkillsToSend", GetSkills);

        //初始化列表
        OurTeamHero = new List<AllAttribute>();
       OtherTeamHero = new List<AllAttribute>();

        // Creating these here means every lane, jungle and dragon list exists before any walk adds
        // to it.
        RouteS = new List<List<Transform>>();
        PosDic = new Dictionary<string, AllAttribute>();
        B_OnTheRoad_Build = new List<AllAttribute>();
        B_Central_Build = new List<AllAttribute>();
        B_TheRoad_Build = new List<AllAttribute>();
        R_OnTheRoad_Build = new List<AllAttribute>();
        R_Central_Build = new List<AllAttribute>();
        R_TheRoad_Build = new List<AllAttribute>();
        B_AWild_Area = new List<AllAttribute>();
        R_AWild_Area = new List<AllAttribute>();
        Dragons = new List<AllAttribute>();
        //找到节点
        GetRoute();
        //获得所有节点
        FindTheChildNode(gameObject);
        //获得怪物节点
        GameObject creep = GameObject.FindGameObjectWithTag("Creeps");
        // The object tagged Creeps is walked as well, so its descendants join PosDic and, by their
        // screeps value, the jungle or dragon lists; FindGameObjectWithTag returns one object, and
        // an untagged scene leaves it null.
        FindTheChildNode(creep);
        //获得我方英雄
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        // AddChildToList recurses, so every descendant of the Player object that carries
        // AllAttribute becomes a hero entry, the root object itself excluded.
        AddChildToList(Player.transform, OurTeamHero);
        //获得敌方英雄
        GameObject Other = GameObject.FindGameObjectWithTag("Enemy");
        AddChildToList(Other.transform, OtherTeamHero);
        ASecondIncomeMonery = 2;
        // Needs F2 and F7 in PosDic; a missing name silently falls back to A1 through
        // GetTransByName.
        GetListTran();
    }
    /// <summary>
    /// Clamps the point index to the route, so a caller stepping past either end stays on the first
    /// or last point. Example: a route of 5 points gives point 0 for index -1 and point 4 for index
    /// 7. routeIndex is not clamped and must name an existing route with at least one point; the
    /// Vector3 position is narrowed to Vector2, dropping z.
    /// </summary>
    public Vector2 GetBuildOfIndex(int routeIndex, int index)
    {
        if (index < 0)
            return RouteS[routeIndex][0].position;
        else if (index >= RouteS[routeIndex].Count)
            return RouteS[routeIndex][RouteS[routeIndex].Count - 1].position;
        else
            return RouteS[routeIndex][index].position;
    }
    /// <summary>
    /// 游戏初始化
    /// </summary>
    public void InitializeThe()
    {
        // Resets the phase latches and the clock so the timed events in Update can fire again for
        // a new match.
        metaphase = false;
        anaphase = false;
        TimeNum = 0f;
        // Every entry of the six lane lists is cast to Tower_Mag, so any other AllAttribute type
        // there throws InvalidCastException. F2, F7 and the Menya children sit in all three lists
        // of their camp, so each of them gets InitBehaviour three times.
        foreach (AllAttribute iAll in B_OnTheRoad_Build)
        {
            ((Tower_Mag)iAll).InitBehaviour();
        }
        foreach (AllAttribute iAll in B_Central_Build)
        {
            ((Tower_Mag)iAll).InitBehaviour();
        }
        foreach (AllAttribute iAll in B_TheRoad_Build)
        {
            ((Tower_Mag)iAll).InitBehaviour();
        }
        foreach (AllAttribute iAll in R_OnTheRoad_Build)
        {
            ((Tower_Mag)iAll).InitBehaviour();
        }
        foreach (AllAttribute iAll in R_Central_Build)
        {
            ((Tower_Mag)iAll).InitBehaviour();
        }
        foreach (AllAttribute iAll in R_TheRoad_Build)
        {
            ((Tower_Mag)iAll).InitBehaviour();
        }
        // Jungle creeps are reset through Creeps_Mag, so every jungle entry must be one.
        foreach (AllAttribute iAll in B_AWild_Area)
        {
            ((Creeps_Mag)iAll).InitBehaviour(false);
        }
        foreach (AllAttribute iAll in R_AWild_Area)
        {
            ((Creeps_Mag)iAll).InitBehaviour(false);
        }
        // Dragons start dead and hidden; Update brings them back at 480 and 720 game seconds
        // through the IsDrage and IsBigDrag latches set below.
        foreach (AllAttribute iAll in Dragons)
        {
            iAll.BloodNum = 0;
            iAll.gameObject.SetActive(false);
        }
        // The flags are set last, after every reset, and arming IsBigDrag and IsDrage lets each
        // dragon spawn exactly once.
        ISGameStart = true;
        IsGameing = true;
        IsBigDrag = true;
        IsDrage = true;
    }
    /// <summary>
    /// Runs only while a match is on and not paused, so nothing here advances before InitializeThe.
    /// </summary>
    void Update()
    {
        //判断游戏是否进行
        if (!IsGameing || Zanting) return;
        //加速
        if (BaseInstance<ActionPlan>.Instance.ToSpeedUp)
        {
            // Sped-up play advances game time ten times faster than real time, normal play five
            // times. Example: over one real second at normal speed TimeNum grows by 5, so the
            // 420-second phase switch comes after 84 real seconds.
            ASecondIncome += Time.deltaTime * 10;
            TimeNum += Time.deltaTime * 10;
            // In this mode OneSecond is not advanced and the time is broadcast on every frame.
            Messenger.Broadcast<int>("GameTimeAI", (int)TimeNum);
        }
        else
        {
            ASecondIncome += Time.deltaTime * 5;
            OneSecond += Time.deltaTime * 5;
            TimeNum += Time.deltaTime * 5;
            // Resetting to 0 instead of subtracting 1 drops the remainder, so the broadcasts come
            // slightly less often than once per game second.
            if (OneSecond >= 1f)
            {
                OneSecond = 0;
                Messenger.Broadcast<int>("GameTimeAI", (int)TimeNum);
            }
        }
        //计时器动作
        if (TimeNum >= 12 * 60f && IsBigDrag)
        {
            // At 720 game seconds the latch drops and every BigDragon in Dragons is reset once.
            IsBigDrag = false;
            //孵化大龙
            foreach (AllAttribute iAll in Dragons)
            {
                if (iAll.professional_ == Professional.BigDragon)
                {
                    ((Creeps_Mag)iAll).InitBehaviour(false);
                }
            }
        }
        // At 480 game seconds every dragon-type entry is reset once, in the same way.
        if (TimeNum >= 8 * 60f && IsDrage)
        {
            IsDrage = false;
            //孵化小龙
            foreach (AllAttribute iAll in Dragons)
            {
                if (iAll.professional_ == Professional.dragon)
                {
                    ((Creeps_Mag)iAll).InitBehaviour(false);
                }
            }
        }
        // At 420 game seconds our plan becomes balance and the enemy gets a random scenario; the
        // int Random.Range excludes its upper bound, so the cast value is 0, 1 or 2.
        if (TimeNum >= 7 * 60 && !metaphase)
        {
            metaphase = true;
            BaseInstance<ActionPlan>.Instance.attackScenariosValue = AttackScenarios.balance;
            //给敌方一个进攻策略
            BaseInstance<ActionPlan>.Instance.AttackScenariosEnemy = (AttackScenarios)UnityEngine.Random.Range(0, 3);
        }
        // At 700 game seconds our plan moves to radical and the enemy draws a new random scenario.
        if (TimeNum >= 700 && !anaphase)
        {
            anaphase = true;
            BaseInstance<ActionPlan>.Instance.attackScenariosValue = AttackScenarios.radical;
            //给敌方一个进攻策略
            BaseInstance<ActionPlan>.Instance.AttackScenariosEnemy = (AttackScenarios)UnityEngine.Random.Range(0, 3);
        }
        //解锁推塔
        if (TimeNum >= 20 * 60f && BaseInstance<ActionPlan>.Instance.attackScenariosValue == AttackScenarios.balance)
        {

            // These two checks run on every frame with no latch: from 1200 game seconds a balance
            // plan is turned back to radical, and from 2400 a radical plan becomes PushTheTower,
            // so outside code cannot keep either earlier value past those times.
            BaseInstance<ActionPlan>.Instance.attackScenariosValue = AttackScenarios.radical;
        }
        else if (TimeNum >= 40 * 60f && BaseInstance<ActionPlan>.Instance.attackScenariosValue == AttackScenarios.radical)
        {
            BaseInstance<ActionPlan>.Instance.attackScenariosValue = AttackScenarios.PushTheTower;
        }
    }
    void GetRoute()
    {
        // Needs a RouteGam child; the index of each route in RouteS is the child's sibling index.
        Transform mRoute = transform.Find("RouteGam");
        for (int i = 0; i < mRoute.childCount; i++)
        {
            RouteS.Add(new List<Transform>());
            for (int j = 0; j < mRoute.GetChild(i).childCount; j++)
            {
                RouteS[i].Add(mRoute.GetChild(i).transform.GetChild(j));
            }
        }
    }
    /*
     * 通过字符串属性获得节点的Transform
     * 
     */
    public Transform GetTransByName(string Name)
    {
        // Unknown names return the A1 object; if A1 is missing as well, the indexer throws
        // KeyNotFoundException.
        if (PosDic.ContainsKey(Name))
        {
            return PosDic[Name].transform;
        }
        else
        {
            //一般是出生点的出错点
            return PosDic["A1"].transform;
        }
    }

    /// <summary>
    /// 获得双方的技能
    /// </summary>
    /// <param name="skillInfo"></param>
    void GetSkills(SkillInfo skillInfo)
    {

        // The skill's level is recorded before its effect is applied, so an unknown category or
        // code below still raises the level and the odds.
        GetLevelOfSkill(skillInfo, true);
        BaseMonoInstance<AllBuildMag>.Instance.OddsValue += 3f;
        // addition holds at least three strings: a category, a stat code and the amount. Codes
        // read with int.Parse need whole-number text or FormatException is thrown, and unmatched
        // pairs change nothing.
        string[] additions = skillInfo.addition;
        //1 肾统御 2 狂战士 3 精准辅助 4 法师召唤 5 炼狱  6 地面死灵
        switch (additions[0])
        {
            case "1":

                switch (additions[1])
                {
                    case "1":
                        AddAttack += int.Parse(additions[2]);
                        break;
                    case "2":
                        AllPlayerAddBlood += int.Parse(additions[2]);
                        break;
                    case "7":
                        //减少攻击间隔
                        EvenryPlayerToSpeedUp += float.Parse(additions[2]);
                        for (int i = 0; i < OurTeamHero.Count; i++)
                        {
                            // Speed is applied by dividing each hero's current interval, so
                            // repeats compound. Example: amount 0.25 turns 2.0 into 1.6, and a
                            // second pick turns 1.6 into 1.28.
                            OurTeamHero[i].AttackInterval = OurTeamHero[i].AttackInterval / (1 + float.Parse(additions[2]));
                        }
                        break;
                    case "10":
                        //回血增加
                        GetHhuifuBlood += int.Parse(additions[2]);
                        break;
                    case "11":
                        //每秒获得的战区币
                        EvenySecondGetMonery += int.Parse(additions[2]);
                        break;
                    default:
                        break;
                }
                break;
            case "2":

                switch (additions[1])
                {
                    case "1":
                        AttackDouble += double.Parse(additions[2]);
                        break;
                    case "2":
                        AllPlayerAddBloodproportion += double.Parse(additions[2]);
                        break;
                    case "10":
                        //回血增加
                        GetBloodEverySecond += int.Parse(additions[2]);
                        break;
                    case "12":
                        EveryLossDamage += double.Parse(additions[2]);
                        break;
                }
                break;
            case "3":
                //1 每次升级提供的攻击力 2 每次升级提供的血量    7 每次升级提供的攻速     

                switch (additions[1])
                {
                    case "1":
                        EvenryUpLevelAttack += int.Parse(additions[2]);
                        break;
                    case "2":
                        EveryUpLevelAddBlood += int.Parse(additions[2]);
                        break;
                    case "7":
                        EventUplevelToSpeedUp += float.Parse(additions[2]);
                        break;
                }
                break;
            case "4":
                switch (additions[1])
                {
                    case "1":
                        EveryKillAttack += int.Parse(additions[2]);
                        break;
                    case "2":
                        EveryKillAddBlood += int.Parse(additions[2]);
                        break;
                    case "7":
                        EveryKillToSpeedUp += float.Parse(additions[2]);
                        break;
                    case "11":
                        KillBounty += int.Parse(additions[2]);
                        break;

                }
                break;
            case "5":
                switch (additions[1])
                {
                    case "7":
                        EverySunshiGetSpeed += float.Parse(additions[2]);
                        break;
                    case "12":
                        LossesBonusDamage += float.Parse(additions[2]);
                        break;
                }
                break;
            case "6":
                switch (additions[1])
                {
                    case "12":
                        BonusToResidualDamage += float.Parse(additions[2]);
                        break;
                }
                break;
        }
        // The skill's effect is played on every hero of our team after the values are applied.
        for (int i = 0; i < OurTeamHero.Count; i++)
        {
            TheSpeciaEffectMag.instance.SetEffectUp(2, OurTeamHero[i].transform, skillInfo.an);
        }
    }
    /// <summary>
    /// 获得技能的 及数式
    /// </summary>
    /// <returns></returns>
    public int GetLevelOfSkill(SkillInfo skillInfo, bool isAdd = false)
    {
        // Two modes share one lookup by skill ID. With isAdd the stored level rises by one and the
        // new level is returned, or a new entry at level 1 is stored and 1 returned. Without it
        // nothing is stored and the level the next pick would reach is returned. Example: a skill
        // held at level 2 gives 3 in both modes, but only the add mode stores 3.
        bool isAddOrNo = false;
        int levelNum = 1;
        if (isAdd)
        {
            for (int i = 0; i < SkillLevel.Count; i++)
            {
                if (SkillLevel[i].skillInfo.ID == skillInfo.ID)
                {
                    isAddOrNo = true;
                    SkillLevel[i].LevelNum += 1;
                    levelNum = SkillLevel[i].LevelNum;
                    return levelNum;
                }
            }
            if (!isAddOrNo)
            {
                AlredyGet alredyGet = new AlredyGet();
                alredyGet.LevelNum = 1;
                alredyGet.skillInfo = skillInfo;
                SkillLevel.Add(alredyGet);
            }
        }
        else
        {
            // A skill not yet held falls through to the initial levelNum, so the query answers 1.
            for (int i = 0; i < SkillLevel.Count; i++)
            {
                if (SkillLevel[i].skillInfo.ID == skillInfo.ID)
                {
                    levelNum = SkillLevel[i].LevelNum + 1;
                    return levelNum;
                }
            }
        }
        return levelNum;
    }
    /// <summary>
    /// AI 选择一个技能
    /// </summary>
    public void setEnemySkill()
    {
        // Enemy skills come from a random config pick and are not tracked in SkillLevel; otherwise
        // this mirrors GetSkills on the _R fields and the enemy team, with the odds lowered by 3
        // instead of raised.
        SkillInfo skillInfo = BaseInstance<SkillInfoConfg>.Instance.RandomGetOne();
        string[] additions = skillInfo.addition;
        BaseMonoInstance<AllBuildMag>.Instance.OddsValue -= 3f;
        //1 肾统御 2 狂战士 3 精准辅助 4 法师召唤 5 炼狱  6 地面死灵
        switch (additions[0])
        {
            case "1":

                switch (additions[1])
                {
                    case "1":
                        AddAttack_R += int.Parse(additions[2]);
                        break;
                    case "2":
                        AllPlayerAddBlood_R += int.Parse(additions[2]);
                        break;
                    case "7":
                        //减少攻击间隔
                        EvenryPlayerToSpeedUp_R += float.Parse(additions[2]);
                        for (int i = 0; i < OtherTeamHero.Count; i++)
                        {
                            OtherTeamHero[i].AttackInterval = OtherTeamHero[i].AttackInterval / (1 + float.Parse(additions[2]));
                        }
                        break;
                    case "10":
                        //回血增加
                        GetHhuifuBlood_R += int.Parse(additions[2]);
                        break;
                    case "11":
                        //每秒获得的战区币
                        EvenySecondGetMonery_R += int.Parse(additions[2]);
                        break;
                    default:
                        break;
                }
                break;
            case "2":

                switch (additions[1])
                {
                    case "1":
                        AttackDouble_R += double.Parse(additions[2]);
                        break;
                    case "2":
                        AllPlayerAddBloodproportion_R += double.Parse(additions[2]);
                        break;
                    case "10":
                        //回血增加
                        GetBloodEverySecond_R += int.Parse(additions[2]);
                        break;
                    case "12":
                        EveryLossDamage_R += double.Parse(additions[2]);
                        break;
                }
                break;
            case "3":
                //1 每次升级提供的攻击力 2 每次升级提供的血量    7 每次升级提供的攻速     

                switch (additions[1])
                {
                    case "1":
                        EvenryUpLevelAttack_R += int.Parse(additions[2]);
                        break;
                    case "2":
                        EveryUpLevelAddBlood_R += int.Parse(additions[2]);
                        break;
                    case "7":
                        EventUplevelToSpeedUp_R += float.Parse(additions[2]);
                        break;
                }
                break;
            case "4":
                switch (additions[1])
                {
                    case "1":
                        EveryKillAttack_R += int.Parse(additions[2]);
                        break;
                    case "2":
                        EveryKillAddBlood_R += int.Parse(additions[2]);
                        break;
                    case "7":
                        EveryKillToSpeedUp_R += float.Parse(additions[2]);
                        break;
                    case "11":
                        KillBounty_R += int.Parse(additions[2]);
                        break;

                }
                break;
            case "5":
                switch (additions[1])
                {
                    case "7":
                        EverySunshiGetSpeed_R += float.Parse(additions[2]);
                        break;
                    case "12":
                        LossesBonusDamage_R += float.Parse(additions[2]);
                        break;
                }
                break;
            case "6":
                switch (additions[1])
                {
                    case "12":
                        BonusToResidualDamage_R += float.Parse(additions[2]);
                        break;
                }
                break;
        }
        for (int i = 0; i < OtherTeamHero.Count; i++)
        {
            TheSpeciaEffectMag.instance.SetEffectUp(2, OtherTeamHero[i].transform, skillInfo.an);
        }
    }
    /// <summary>
    /// 重置技能
    /// </summary>
    public void SkillsInit()
    {
        // Zeroes the counters only: AttackInterval values that speed skills already divided on the
        // heroes stay as they are.
        SkillLevel = new List<AlredyGet>();
        AddAttack = 0;
        AttackDouble = 0;
        EvenryUpLevelAttack = 0;
        EveryKillAttack = 0;
        AllPlayerAddBlood = 0;
        AllPlayerAddBloodproportion = 0;
        EveryUpLevelAddBlood = 0;
        EveryKillAddBlood = 0;
        EvenryPlayerToSpeedUp = 0;
        EventUplevelToSpeedUp = 0;
        EveryKillToSpeedUp = 0;
        EverySunshiGetSpeed = 0;
        EvenryShengyuGetSpeed = 0;
        GetHhuifuBlood = 0;
        GetBloodEverySecond = 0;
        EvenySecondGetMonery = 0;
        KillBounty = 0;
        LossesBonusDamage = 0;
        BonusToResidualDamage = 0;
        EveryLossDamage = 0;



        AddAttack_R = 0;
        AttackDouble_R = 0;
        EvenryUpLevelAttack_R = 0;
        EveryKillAttack_R = 0;
        AllPlayerAddBlood_R = 0;
        AllPlayerAddBloodproportion_R = 0;
        EveryUpLevelAddBlood_R = 0;
        EveryKillAddBlood_R = 0;
        EvenryPlayerToSpeedUp_R = 0;
        EventUplevelToSpeedUp_R = 0;
        EveryKillToSpeedUp_R = 0;
        EverySunshiGetSpeed_R = 0;
        EvenryShengyuGetSpeed_R = 0;
        GetHhuifuBlood_R = 0;
        GetBloodEverySecond_R = 0;
        EvenySecondGetMonery_R = 0;
        KillBounty_R = 0;
        LossesBonusDamage_R = 0;
        BonusToResidualDamage_R = 0;
        EveryLossDamage_R = 0;
    }

    // 遍历节点内所有节点  简历节点索引
    void FindTheChildNode(GameObject goParent)
    {
        //遍历子节点  
        foreach (Transform trans in goParent.transform)
        {
            // Recursion runs before the current node is checked, so deeper nodes claim a name
            // first; a child sharing its parent's name keeps the entry and the parent is skipped.
            FindTheChildNode(trans.gameObject);
            //如果字典中不存在添加一个
            if (!PosDic.ContainsKey(trans.name))
            {
                // Nodes without AllAttribute are not indexed, but their children were already
                // walked above.
                AllAttribute allAttribute = trans.GetComponent<AllAttribute>();
                if (allAttribute)
                {
                    PosDic.Add(trans.name, allAttribute);
                    // Creeps go to the blue jungle list only for blueCamp; every other camp value
                    // lands in the red list. Dragon entries are not split by camp, and other kinds
                    // stay in PosDic only.
                    if (allAttribute.screeps == IsCreeps.IsCreepTrue)
                    {
                        if (allAttribute.thisCamp == camp.blueCamp)
                        {
                            B_AWild_Area.Add(allAttribute);
                        }
                        else
                        {
                            R_AWild_Area.Add(allAttribute);
                        }
                    }
                    else if (allAttribute.screeps == IsCreeps.dragon)
                    {
                        Dragons.Add(allAttribute);
                    }
                }

            }

        }
    }
    /*
     * 设置不同类型建筑节点的List
     * 将不同类型的节点构造为List节点
     * 分为六种类型
     * Aswell（上）
     * Aswell（中）
     * Aswell（下）
     * BWell（上）
     * BWell（中）
     * BWell（下）
     */
    void GetListTran()
    {
        // Each lane list is built in a fixed order: the camp's base (F2 or F7) at index 0, then
        // the Menya children in sibling order, then that lane's children. The queries depend on
        // this order: index 0 is the fallback when nothing is alive, scans from the end find the
        // farthest living building, and isCangame skips the first three entries.
        Transform F2 = GetTransByName("F2");
        Transform F7 = GetTransByName("F7");
        //加入不同的类型集合
        Transform Blue_Build_Father = transform.Find("BlueBuild/Menya");
        Transform Red_Build_Father = transform.Find("RedBuild/Menya");
        // GetComponent returns null for an object without AllAttribute, and a null entry makes
        // later BloodNum reads throw, so F2, F7 and every Menya child must carry one.
        B_OnTheRoad_Build.Add(F2.GetComponent<AllAttribute>());
        B_Central_Build.Add(F2.GetComponent<AllAttribute>());
        B_TheRoad_Build.Add(F2.GetComponent<AllAttribute>());
        R_OnTheRoad_Build.Add(F7.GetComponent<AllAttribute>());
        R_Central_Build.Add(F7.GetComponent<AllAttribute>());
        R_TheRoad_Build.Add(F7.GetComponent<AllAttribute>());
        for (int i = 0; i < Blue_Build_Father.childCount; i++)
        {
            B_OnTheRoad_Build.Add(Blue_Build_Father.GetChild(i).GetComponent<AllAttribute>());
            B_Central_Build.Add(Blue_Build_Father.GetChild(i).GetComponent<AllAttribute>());
            B_TheRoad_Build.Add(Blue_Build_Father.GetChild(i).GetComponent<AllAttribute>());
        }
        for (int i = 0; i < Red_Build_Father.childCount; i++)
        {
            R_OnTheRoad_Build.Add(Red_Build_Father.GetChild(i).GetComponent<AllAttribute>());
            R_Central_Build.Add(Red_Build_Father.GetChild(i).GetComponent<AllAttribute>());
            R_TheRoad_Build.Add(Red_Build_Father.GetChild(i).GetComponent<AllAttribute>());
        }
        // Lane buildings are added after the shared entries, so they form the tail of each list
        // that the end-first scans reach first.
        AddChildToList(transform.Find("BlueBuild/Shang"), B_OnTheRoad_Build);
        AddChildToList(transform.Find("BlueBuild/Zhong"), B_Central_Build);
        AddChildToList(transform.Find("BlueBuild/Xia"), B_TheRoad_Build);
        AddChildToList(transform.Find("RedBuild/Shang"), R_OnTheRoad_Build);
        AddChildToList(transform.Find("RedBuild/Zhong"), R_Central_Build);
        AddChildToList(transform.Find("RedBuild/Xia"), R_TheRoad_Build);



    }
    void AddChildToList(Transform goParent, List<AllAttribute> Builds)
    {
        //遍历子节点  
        foreach (Transform trans in goParent)
        {
            // Descendants are added before their parent (post-order). Example: Shang with child T1
            // that has child T1a yields T1a, then T1.
            AddChildToList(trans, Builds);
            if (trans.GetComponent<AllAttribute>())
            {
                Builds.Add(trans.GetComponent<AllAttribute>());
            }
        }
    }
    //得到路线上最后一个存活的build  默认为第一个build
    public AllAttribute GetForgetTower(camp campThis, Professional professional_)
    {
        // Picks one of the given camp's own lane lists. For red, UnderTheRoad maps to the top list
        // and OnTheRoad to the bottom list, while blue maps them the other way round; Auxiliary
        // uses the bottom list for both camps.
        List<AllAttribute> allAttributes = new List<AllAttribute>();
        switch (campThis)
        {
            case camp.redCamp:
                switch (professional_)
                {
                    case Professional.UnderTheRoad:
                        allAttributes = R_OnTheRoad_Build;
                        break;
                    case Professional.OnTheRoad:
                        allAttributes = R_TheRoad_Build;
                        break;
                    case Professional.TheMiddle:
                        allAttributes = R_Central_Build;
                        break;
                    case Professional.Auxiliary:
                        allAttributes = R_TheRoad_Build;
                        break;
                    default:
                        break;
                }
                break;
            case camp.blueCamp:
                switch (professional_)
                {
                    case Professional.OnTheRoad:
                        allAttributes = B_OnTheRoad_Build;
                        break;
                    case Professional.UnderTheRoad:
                        allAttributes = B_TheRoad_Build;
                        break;
                    case Professional.TheMiddle:
                        allAttributes = B_Central_Build;
                        break;
                    case Professional.Auxiliary:
                        allAttributes = B_TheRoad_Build;
                        break;
                    default:
                        break;
                }
                break;
        }
        // A role outside the four cases leaves the list empty, and this index throws
        // ArgumentOutOfRangeException.
        AllAttribute allAttribut = allAttributes[0];
        // Returns the last living entry; when none is alive, the base at index 0 is returned even
        // though it is dead. Example: [F2, M1, M2, T1, T2] with T2 dead and T1 alive returns T1.
        for (int i = allAttributes.Count - 1; i >= 0; i--)
        {
            if (allAttributes[i].BloodNum > 0)
            {
                allAttribut = allAttributes[i];
                break;
            }
        }
        return allAttribut;
    }
    /// <summary>
    /// 获得路线生存的建筑
    /// </summary>
    public AllAttribute GetOnTheLineTower(camp campThis, Professional professional_)
    {
        // Same scan as GetForgetTower, but on the opposing camp's lanes: a blue caller gets red
        // lists and a red caller gets blue lists.
        List<AllAttribute> allAttributes = new List<AllAttribute>();
        switch (campThis)
        {
            case camp.blueCamp:
                switch (professional_)
                {
                    case Professional.UnderTheRoad:
                        allAttributes = R_OnTheRoad_Build;
                        break;
                    case Professional.OnTheRoad:
                        allAttributes = R_TheRoad_Build;
                        break;
                    case Professional.TheMiddle:
                        allAttributes = R_Central_Build;
                        break;
                    case Professional.Auxiliary:
                        allAttributes = R_TheRoad_Build;
                        break;
                    default:
                        break;
                }
                break;
            case camp.redCamp:
                switch (professional_)
                {
                    case Professional.OnTheRoad:
                        allAttributes = B_OnTheRoad_Build;
                        break;
                    case Professional.UnderTheRoad:
                        allAttributes = B_TheRoad_Build;
                        break;
                    case Professional.TheMiddle:
                        allAttributes = B_Central_Build;
                        break;
                    case Professional.Auxiliary:
                        allAttributes = B_TheRoad_Build;
                        break;
                }
                break;
        }
        // Unlike GetForgetTower there is no fallback: no living building, or a role outside the
        // four cases, gives null.
        AllAttribute allAttribut = null;

        for (int i = allAttributes.Count - 1; i >= 0; i--)
        {
            if (allAttributes[i].BloodNum > 0)
            {
                allAttribut = allAttributes[i];
                break;
            }
        }
        return allAttribut;
    }
    /// <summary>
    /// 找到距离最近的野区模型
    /// </summary>
    public AllAttribute GetAwild(AllAttribute allAttributeThis)
    {
        // Searches the caller's own camp's jungle for the nearest living creep; a camp outside the
        // two leaves the list empty and returns null.
        AllAttribute Builds = null;
        float num = 0;
        List<AllAttribute> Aswell_AWild_Area = new List<AllAttribute>();
        camp camp = allAttributeThis.thisCamp;
        switch (camp)
        {
            case camp.blueCamp:
                Aswell_AWild_Area = B_AWild_Area;
                break;
            case camp.redCamp:
                Aswell_AWild_Area = R_AWild_Area;
                break;
        }
        foreach (AllAttribute Aswells in Aswell_AWild_Area)
        {
            if (Aswells.BloodNum > 0)
            {
                // Unity's bool conversion treats a destroyed object like null. With the strict
                // comparison below, ties keep the creep found first.
                if (!Builds)
                {
                    num = Mathf.Abs(Vector3.Distance(allAttributeThis.transform.position, Aswells.transform.position));
                    Builds = Aswells;
                }
                else
                {
                    float num1 = Mathf.Abs(Vector3.Distance(allAttributeThis.transform.position, Aswells.transform.position));
                    if (num > num1)
                    {
                        num = num1;
                        Builds = Aswells;
                    }
                }
            }
        }
        return Builds;
    }
    /// <summary>
    /// 找到其中的任意一个优先级是isDragon
    /// </summary>
    public AllAttribute GetDragon(AllAttribute allAttributeThis)
    {
        // Both branches stop at the first match, so the result is the first living BigDragon or
        // dragon in Dragons order, whatever its kind; null if none is alive. The argument is not
        // read.
        AllAttribute Builds = null;
        foreach (AllAttribute Aswells in Dragons)
        {
            if (Aswells.BloodNum > 0)
            {
                if (Aswells.professional_ == Professional.BigDragon)
                {
                    Builds = Aswells;
                    break;
                }
                else if (Aswells.professional_ == Professional.dragon)
                {
                    Builds = Aswells;
                    break;
                }
            }
        }
        return Builds;
    }
    /// <summary>
    /// 获得对应的英雄
    /// </summary>
    public AllAttribute GetCorrespondingToTheHero(AllAttribute allAttribute)
    {
        // Returns the first hero on the opposing team with the same role, alive or dead; null if
        // none matches.
        AllAttribute Builds = null;
        //获得可行的

        switch (allAttribute.thisCamp)
        {
            case camp.blueCamp:
                foreach (AllAttribute Aswells in OtherTeamHero)
                {
                    if (Aswells.professional_ == allAttribute.professional_)
                    {
                        Builds = Aswells;
                        break;
                    }
                }
                break;
            case camp.redCamp:
                foreach (AllAttribute Aswells in OurTeamHero)
                {
                    if (Aswells.professional_ == allAttribute.professional_)
                    {
                        Builds = Aswells;
                        break;
                    }
                }
                break;
        }
        return Builds;
    }
    //获得受到攻击最少的
    public AllAttribute GetTheMinimumVolumeBuild(AllAttribute allAttribute)
    {
        // Looks at the frontmost living building of roles 1 to 3 in the caller's own camp and
        // keeps the one with the least health. Example: 500, 300 and 800 give the 300 one. Ties go
        // to the later lane, and a lane returning a dead base (health 0) leaves AttackNumMin at 0,
        // so the next lane is taken as if it came first.
        AllAttribute Builds = new AllAttribute();
        LargeValue AttackNumMin = 0;
        for (int i = 1; i < 4; i++)
        {
            AllAttribute Builds_ = GetForgetTower(allAttribute.thisCamp, (Professional)i);
            if (AttackNumMin == 0)
            {
                AttackNumMin = Builds_.BloodNum;
                Builds = Builds_;
            }
            else
            {
                Builds = AttackNumMin < Builds_.BloodNum ? Builds : Builds_;
                AttackNumMin = Builds.BloodNum;
            }

        }
        return Builds;

    }
    /// <summary>
    /// 获得最靠近的建筑物
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    public AllAttribute GetCloseBuild(AllAttribute allAttribute)
    {
        // Nearest living building of the caller's own camp by 2D distance, z dropped. Shared
        // entries appear in all three lists, but the strict comparison keeps the first hit. A
        // caller of another camp, or no living building, gives null.
        AllAttribute Builds = null;
        float num = 0;
        List<AllAttribute> Aswell;
        if (allAttribute.thisCamp == camp.blueCamp)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    Aswell = B_OnTheRoad_Build;
                }
                else if (i == 1)
                {
                    Aswell = B_Central_Build;
                }
                else
                {
                    Aswell = B_TheRoad_Build;
                }
                foreach (AllAttribute Aswell_ in Aswell)
                {
                    if (Aswell_.BloodNum > 0)
                    {
                        if (Builds == null)
                        {
                            Builds = Aswell_;
                            num = Mathf.Abs(Vector2.Distance(Aswell_.transform.position, allAttribute.transform.position));
                        }
                        else
                        {
                            if (num > Mathf.Abs(Vector2.Distance(Aswell_.transform.position, allAttribute.transform.position)))
                            {
                                Builds = Aswell_;
                                num = Mathf.Abs(Vector2.Distance(Aswell_.transform.position, allAttribute.transform.position));
                            }
                        }
                    }
                }
            }

        }
        else if (allAttribute.thisCamp == camp.redCamp)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    Aswell = R_OnTheRoad_Build;
                }
                else if (i == 1)
                {
                    Aswell = R_Central_Build;
                }
                else
                {
                    Aswell = R_TheRoad_Build;
                }
                foreach (AllAttribute Aswell_ in Aswell)
                {
                    if (Aswell_.BloodNum > 0)
                    {
                        if (Builds == null)
                        {
                            Builds = Aswell_;
                            num = Mathf.Abs(Vector2.Distance(Aswell_.transform.position, allAttribute.transform.position));
                        }
                        else
                        {
                            if (num > Mathf.Abs(Vector2.Distance(Aswell_.transform.position, allAttribute.transform.position)))
                            {
                                Builds = Aswell_;
                                num = Mathf.Abs(Vector2.Distance(Aswell_.transform.position, allAttribute.transform.position));
                            }
                        }
                    }
                }
            }
        }
        return Builds;
    }
    //获得敌方攻击力最弱的英雄
    public AllAttribute GetTheEnemysWeakest(camp campThis)
    {
        // A blue caller searches OtherTeamHero; every other camp value searches OurTeamHero.
        AllAttribute Builds = null;
        switch (campThis)
        {
            case camp.blueCamp:
                for (int i = 0; i < OtherTeamHero.Count; i++)
                {
                    if (Builds == null)
                    {
                        Builds = OtherTeamHero[i];
                    }
                    else
                    {
                        // Lowest AttackNum wins, dead heroes included; on a tie the later hero
                        // replaces the current one. An empty team gives null.
                        Builds = Builds.AttackNum < OtherTeamHero[i].AttackNum ? Builds : OtherTeamHero[i];
                    }
                }
                break;
            default:
                for (int i = 0; i < OurTeamHero.Count; i++)
                {
                    if (Builds == null)
                    {
                        Builds = OurTeamHero[i];
                    }
                    else
                    {
                        Builds = Builds.AttackNum < OurTeamHero[i].AttackNum ? Builds : OurTeamHero[i];
                    }
                }
                break;
        }

        return Builds;
    }
    //返回提出哨塔的英雄
    public AllAttribute GetOutTowerHero(AllAttribute allAttribute)
    {
        // First living hero on the opposing team still marked nOTout; a blue caller checks
        // OtherTeamHero and any other camp checks OurTeamHero.
        AllAttribute Builds = null;
        if (allAttribute.thisCamp == camp.blueCamp)
        {
            foreach (AllAttribute Aswells in OtherTeamHero)
            {
                //没有移动出去的
                if (Aswells.BloodNum > 0 && Aswells.outOfTheTowerAtTheFront == OutOfTheTowerAtTheFront.nOTout)
                {
                    Builds = Aswells;
                    break;
                }
            }
        }
        else
        {
            foreach (AllAttribute Aswells in OurTeamHero)
            {
                //没有移动出去的
                if (Aswells.BloodNum > 0 && Aswells.outOfTheTowerAtTheFront == OutOfTheTowerAtTheFront.nOTout)
                {
                    Builds = Aswells;
                    break;
                }
            }
        }
        return Builds;
    }
    //返回敌人野区
    public AllAttribute GetEnemyAWildArea(AllAttribute allAttribute)
    {
        // First living creep of the opposing camp's jungle, in the order FindTheChildNode
        // discovered them; null if none is alive.
        AllAttribute Builds = null;
        if (allAttribute.thisCamp == camp.blueCamp)
        {
            foreach (AllAttribute Aswells in R_AWild_Area)
            {
                if (Aswells.BloodNum > 0)
                {
                    Builds = Aswells;
                    break;
                }
            }
        }
        else
        {
            foreach (AllAttribute Aswells in B_AWild_Area)
            {
                if (Aswells.BloodNum > 0)
                {
                    Builds = Aswells;
                    break;
                }
            }
        }
        return Builds;
    }
    /// <summary>
    /// 找到这边谁被英雄攻击了
    /// </summary>
    public AllAttribute GetByAttackEnemyTower(AllAttribute allAttribute)
    {
        // A blue caller scans indices 3 to 5, the red lanes; any other camp scans 0 to 2, the blue
        // lanes, so the opposing camp's buildings are searched.
        AllAttribute Builds = null;
        int minNum = 0;
        if (allAttribute.thisCamp == camp.blueCamp)
        {
            minNum = 3;
        }
        for (int i = minNum; i < minNum + 3; i++)
        {
            List<AllAttribute> Aswell = new List<AllAttribute>();
            if (i == 0)
            {
                Aswell = B_OnTheRoad_Build;
            }
            else if (i == 1)
            {
                Aswell = B_Central_Build;
            }
            else if (i == 2)
            {
                Aswell = B_TheRoad_Build;
            }
            else if (i == 3)
            {
                Aswell = R_OnTheRoad_Build;
            }
            else if (i == 4)
            {
                Aswell = R_Central_Build;
            }
            else if (i == 5)
            {
                Aswell = R_TheRoad_Build;
            }
            for (int j = 0; j < Aswell.Count; j++)
            {
                if (Aswell[j].IsByAttacking == IsHaveHeroUnderTheTower.IsHave)
                {
                    Builds = Aswell[j];
                    // This break leaves only the inner loop, so a later lane with a flagged
                    // building overwrites an earlier one. Example: flagged buildings in red top
                    // and red bottom return the bottom one.
                    break;
                }
            }
        }

        return Builds;
    }
    //判断是否这边是不是团灭
    public void DetermineIfTheClusterIsExtinguished(camp campThis)
    {
        // Counts living heroes of one team to detect a full wipe.
        int HeroNum = 0;
        switch (campThis)
        {
            case camp.blueCamp:
                for (int i = 0; i < OurTeamHero.Count; i++)
                {
                    if (OurTeamHero[i].BloodNum > 0)
                    {
                        HeroNum++;
                    }
                }
                // The blue branch returns before the check below, so only the other branch can
                // broadcast; it counts OtherTeamHero.
                return;
            default:
                for (int i = 0; i < OtherTeamHero.Count; i++)
                {
                    if (OtherTeamHero[i].BloodNum > 0)
                    {
                        HeroNum++;
                    }
                }
                break;
        }
        // An empty team also counts as zero living heroes and triggers the broadcast.
        if (HeroNum == 0)
        {
            Messenger.Broadcast<string>("BigEvent", "敌方团灭");
        }

    }
    //是否是这边等级达到可推的目标
    public bool MeIsRecentTower(AllAttribute allAttribute)
    {
        List<AllAttribute> allAttributes = new List<AllAttribute>();
        camp campThis = allAttribute.thisCamp;
        Professional professional_ = allAttribute.professional_;
        bool IsCan = false;
        if (professional_ == Professional.Crystal)
        {
            Debug.Log("**********");
        }
        // Front-teeth towers and crystals count as reachable once any of the camp's lanes has
        // nothing alive past its first three entries; lanes are checked top, bottom, middle, and
        // the first success ends the checks.
        if (professional_ == Professional.TheFrontTeethTower || professional_ == Professional.Crystal)
        {
            if (campThis == camp.blueCamp)
            {
                if (isCangame(B_OnTheRoad_Build)) IsCan = true;
                if (!IsCan && isCangame(B_TheRoad_Build)) IsCan = true;
                if (!IsCan && isCangame(B_Central_Build)) IsCan = true;

            }
            else if (campThis == camp.redCamp)
            {
                if (isCangame(R_OnTheRoad_Build)) IsCan = true;
                if (!IsCan && isCangame(R_TheRoad_Build)) IsCan = true;
                if (!IsCan && isCangame(R_Central_Build)) IsCan = true;
            }
        }
        else
        {
            // Other buildings use the first lane list that contains them, checked top, bottom,
            // middle, so a shared entry always resolves to the top lane. A building in none of
            // them, or a camp outside the two, leaves the list empty and index 0 throws.
            if (campThis == camp.blueCamp)
            {
                if (B_OnTheRoad_Build.Contains(allAttribute))
                {
                    allAttributes = B_OnTheRoad_Build;
                }
                else if (B_TheRoad_Build.Contains(allAttribute))
                {
                    allAttributes = B_TheRoad_Build;
                }
                else if (B_Central_Build.Contains(allAttribute))
                {
                    allAttributes = B_Central_Build;
                }
            }
            else if (campThis == camp.redCamp)
            {
                if (R_OnTheRoad_Build.Contains(allAttribute))
                {
                    allAttributes = R_OnTheRoad_Build;
                }
                else if (R_TheRoad_Build.Contains(allAttribute))
                {
                    allAttributes = R_TheRoad_Build;
                }
                else if (R_Central_Build.Contains(allAttribute))
                {
                    allAttributes = R_Central_Build;
                }
            }
            AllAttribute allAttribut = allAttributes[0];
            for (int i = allAttributes.Count - 1; i >= 0; i--)
            {
                if (allAttributes[i].BloodNum > 0)
                {
                    allAttribut = allAttributes[i];
                    break;
                }
            }
            // Compared by name, not by reference, so a different object with the same name as the
            // frontmost living entry also counts.
            if (allAttribute.name == allAttribut.name)
            {
                IsCan = true;
            }
            else
            {
                IsCan = false;
            }
        }
        return IsCan;
    }
    /// <summary>
    /// True when every entry after index 2 is dead (BloodNum 0 or less), and also for lists of
    /// three or fewer entries. Example: with 6 entries it checks indices 5, 4 and 3.
    /// </summary>
    private bool isCangame(List<AllAttribute> AllAttribute_)
    {
        bool isCangame = true;
        for (int i = AllAttribute_.Count - 1; i > 2; i--)
        {
            if (AllAttribute_[i].BloodNum > 0)
            {
                isCangame = false;
                break;
            }
        }
        return isCangame;
    }
}
//已经获得技能对象
public class AlredyGet
{
    /// <summary>
    /// 获得的那个技能
    /// </summary>
    public SkillInfo skillInfo;
    /// <summary>
    /// 获得的数量
    /// </summary>
    public int LevelNum;
}
