/*
 * Chooses where an AI unit moves next: each plan method takes the unit's AllAttribute, sets its
 * DisplacementOfTheTarget and usually calls SetStatus(Status.Walk). Each plan tries its candidates
 * in a fixed order and stops at the first one it finds. The candidates are an enemy or own pawn
 * line, an exposed hero, a wild monster or the dragon, and a tower, with the tower from
 * AllBuildMag.GetForgetTower as the usual last choice. The queries go through the AllBuildMag and
 * GameObjectPool singletons. Shared state is the wild-support choice per camp, the two sides'
 * attack scenarios and a game-over flag set by the "GameOverAi" message.
 */
using UnityEngine;
using ProtoDefine;
using UnityEngine.SceneManagement;
using Cysharp.Threading.Tasks;
using GameFrameWork;
using ks;
using USocket;

public class ActionPlan : BaseInstance<ActionPlan>
{
    /// <summary>
    /// 我方兵线
    /// </summary>
    public WildSupport MyWildSupport;
    /// <summary>
    /// 敌方兵线
    /// </summary>
    public WildSupport EnemyWildSupport;

    /// <summary>
    /// 攻击场景
    /// </summary>
    AttackScenarios attackScenarios = AttackScenarios.balance;

    /// <summary>
    /// 攻击场景
    /// </summary>
    public AttackScenarios attackScenariosValue
    {
        get
        {
            return attackScenarios;
        }
        set
        {
            attackScenarios = value;
        }
    }

    /// <summary>
    /// 是否游戏结束了
    /// </summary>
    public bool IsGameOver;

    /// <summary>
    /// Backing field for AttackScenariosEnemy; it starts at balance, the same as the own-side
    /// attackScenarios.
    /// </summary>
    AttackScenarios OtherAttackScenarios = AttackScenarios.balance;

    /// <summary>
    /// 对手的攻击场景
    /// </summary>
    public AttackScenarios AttackScenariosEnemy
    {
        get
        {
            return OtherAttackScenarios;
        }
        set
        {
            OtherAttackScenarios = value;
        }
    }

    public bool IsFirstBlood;

    public bool ToSpeedUp = false;

    public bool IsPlayingAi = false;

    public bool IsMainPanel;

    /// <summary>
    /// Registers the game-over listener after the base initialisation has run.
    /// </summary>
    protected override void InitInstance()
    {
        base.InitInstance();
        Messenger.AddListener("GameOverAi", delegate
        {
            // The message sets IsGameOver here and also clears AllBuildMag.IsGameing, so both
            // singletons show the match as stopped.
            IsGameOver = true;
            AllBuildMag.Instance.IsGameing = false;
        });
    }

    /// <summary>
    /// 保守方案
    /// </summary>
    public void ToConservative(AllAttribute allAttribute)
    {
        AllAttribute enemyAttribute;
        // The bool that IsHavePawnLineEnemy returns is ignored; only the out value decides whether
        // a pawn-line enemy was found.
        GameObjectPool.Instance.IsHavePawnLineEnemy(allAttribute, out enemyAttribute);
        // First choice: a pawn-line enemy found for this unit, which it walks to at once.
        if (enemyAttribute != null)
        {
            allAttribute.DisplacementOfTheTarget = enemyAttribute;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        // GetTowerHaveByAttack returns false for null, so if no on-line tower comes back, the unit
        // falls into the retreat branch instead of failing.
        enemyAttribute = AllBuildMag.Instance.GetOnTheLineTower(allAttribute.thisCamp, allAttribute.professional_);
        if (!GetTowerHaveByAttack(enemyAttribute))
        {
            // Retargets only when the GetForgetTower tower is not already the target; if it
            // already is and the unit is walking, the method returns so the current walk is left
            // as it is.
            if (allAttribute.DisplacementOfTheTarget != AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_))
            {
                allAttribute.DisplacementOfTheTarget = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_);
            }
            else if (allAttribute.currentStatusType == Status.Walk)
            {
                return;
            }
            // A tower with 0 blood, or one the unit is already at (TheCurrentTower), sets no Walk
            // status, so the unit keeps its current state.
            if (allAttribute.DisplacementOfTheTarget.BloodNum > 0
                && allAttribute.TheCurrentTower != allAttribute.DisplacementOfTheTarget)
            {
                allAttribute.SetStatus(Status.Walk);
            }
        }
        else
        {
            // Own soldiers are under the on-line tower, so the unit walks to that tower.
            allAttribute.DisplacementOfTheTarget = enemyAttribute;
            allAttribute.SetStatus(Status.Walk);
        }
    }

    /// <summary>
    /// 野保守兵线
    /// </summary>
    /// <param name="allAttribute"></param>
    public void WildConservative(AllAttribute allAttribute)
    {
        // Tries a wild monster first and the dragon second; the bool test on AllAttribute treats a
        // missing result as false.
        AllAttribute wildTarget = AllBuildMag.Instance.GetAwild(allAttribute);
        if (!wildTarget)
            wildTarget = AllBuildMag.Instance.GetDragon(allAttribute);
        if (wildTarget)
        {
            allAttribute.DisplacementOfTheTarget = wildTarget;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        AllAttribute outTowerHero = GetOutTowerHero(allAttribute);
        if (outTowerHero == null)
        {
            // Random.Range with int bounds excludes the upper bound, so 0, 1 and 2 are equally
            // likely: 0 picks OnTheRoad, 1 picks TheMiddle and 2 picks UnderTheRoad for the
            // GetForgetTower lookup.
            int structType = Random.Range(0, 3);
            if (structType == 0)
            {
                allAttribute.DisplacementOfTheTarget = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, Professional.OnTheRoad);
            }
            else if (structType == 1)
            {
                allAttribute.DisplacementOfTheTarget = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, Professional.TheMiddle);
            }
            else
            {
                allAttribute.DisplacementOfTheTarget = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, Professional.UnderTheRoad);
            }
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        // A hero returned by GetOutTowerHero takes priority over the random tower.
        allAttribute.DisplacementOfTheTarget = outTowerHero;
        allAttribute.SetStatus(Status.Walk);
    }

    /// <summary>
    /// 平衡方案
    /// </summary>
    public void EquilibriumSolution(AllAttribute allAttribute)
    {
        // AWildArea stays as the value only when the camp is neither blue nor red, and that sends
        // the unit into the default branch below.
        WildSupport wildSupport = WildSupport.AWildArea;
        switch (allAttribute.thisCamp)
        {
            case camp.blueCamp:
                wildSupport = MyWildSupport;
                break;
            case camp.redCamp:
                wildSupport = EnemyWildSupport;
                break;
        }
        // IsOk stays false when the unit's professional_ does not match the lane case, or when
        // EquilibriumSolutionAttackHero finds its opponent under tower protection; either way the
        // fallback after the switch runs.
        bool IsOk = false;
        switch (wildSupport)
        {
            case WildSupport.OnTheRode:
                if (allAttribute.professional_ == Professional.OnTheRoad)
                {
                    IsOk = EquilibriumSolutionAttackHero(allAttribute, wildSupport);
                }
                break;
            case WildSupport.OnMiddle:
                if (allAttribute.professional_ == Professional.TheMiddle)
                {
                    IsOk = EquilibriumSolutionAttackHero(allAttribute, wildSupport);
                }
                break;
            case WildSupport.UnderRode:
                // The UnderRode case also accepts Auxiliary units.
                if (allAttribute.professional_ == Professional.UnderTheRoad || allAttribute.professional_ == Professional.Auxiliary)
                {
                    IsOk = EquilibriumSolutionAttackHero(allAttribute, wildSupport);
                }
                break;
            // Covers AWildArea and any other value, and always ends with IsOk true, so the
            // fallback after the switch is skipped.
            default:
                AllAttribute heros = AllBuildMag.Instance.GetCorrespondingToTheHero(allAttribute);
                // When the corresponding hero is isOutTower, the unit without a pawn-line enemy
                // heads for the GetForgetTower tower, using the same guards as ToConservative.
                if (heros.outOfTheTowerAtTheFront == OutOfTheTowerAtTheFront.isOutTower)
                {
                    AllAttribute enemyAttribute;
                    GameObjectPool.Instance.IsHavePawnLineEnemy(allAttribute, out enemyAttribute);
                    if (enemyAttribute)
                    {
                        allAttribute.DisplacementOfTheTarget = enemyAttribute;
                        allAttribute.SetStatus(Status.Walk);
                    }
                    else
                    {
                        if (allAttribute.DisplacementOfTheTarget != AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_))
                        {
                            allAttribute.DisplacementOfTheTarget = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_);
                        }
                        else if (allAttribute.currentStatusType == Status.Walk)
                        {
                            return;
                        }
                        if (allAttribute.DisplacementOfTheTarget.BloodNum > 0
                            && allAttribute.TheCurrentTower != allAttribute.DisplacementOfTheTarget)
                        {
                            allAttribute.SetStatus(Status.Walk);
                        }
                    }
                }
                else
                {
                    AllAttribute enemyAttribute;
                    GameObjectPool.Instance.IsHavePawnLineEnemy(allAttribute, out enemyAttribute);
                    if (enemyAttribute)
                    {
                        allAttribute.DisplacementOfTheTarget = enemyAttribute;
                        allAttribute.SetStatus(Status.Walk);
                    }
                    else
                    {
                        // When the corresponding hero is not isOutTower, the unit goes to the
                        // on-line tower if own soldiers are under it and to the GetForgetTower
                        // tower otherwise. In both cases Walk is set with no blood or
                        // current-tower check.
                        enemyAttribute = AllBuildMag.Instance.GetOnTheLineTower(allAttribute.thisCamp, allAttribute.professional_);
                        if (!GetTowerHaveByAttack(enemyAttribute))
                        {
                            enemyAttribute = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_);
                            allAttribute.DisplacementOfTheTarget = enemyAttribute;
                            allAttribute.SetStatus(Status.Walk);
                        }
                        else
                        {
                            allAttribute.DisplacementOfTheTarget = enemyAttribute;
                            allAttribute.SetStatus(Status.Walk);
                        }
                    }
                }
                IsOk = true;
                break;
        }

        if (!IsOk)
        {
            AllAttribute enemyAttribute;
            // Passes isMyTeam false, so this queries IsHavePawnLineEnemy, and the rest of the
            // fallback repeats ToConservative step for step.
            IsHavePawnLine(allAttribute, out enemyAttribute, false);
            if (enemyAttribute)
            {
                allAttribute.DisplacementOfTheTarget = enemyAttribute;
                allAttribute.SetStatus(Status.Walk);
                return;
            }
            enemyAttribute = AllBuildMag.Instance.GetOnTheLineTower(allAttribute.thisCamp, allAttribute.professional_);
            if (!GetTowerHaveByAttack(enemyAttribute))
            {
                if (allAttribute.DisplacementOfTheTarget != AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_))
                {
                    allAttribute.DisplacementOfTheTarget = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_);
                }
                else if (allAttribute.currentStatusType == Status.Walk)
                {
                    return;
                }
                if (allAttribute.DisplacementOfTheTarget.BloodNum > 0
                    && allAttribute.TheCurrentTower != allAttribute.DisplacementOfTheTarget)
                {
                    allAttribute.SetStatus(Status.Walk);
                }
            }
            else
            {
                allAttribute.DisplacementOfTheTarget = enemyAttribute;
                allAttribute.SetStatus(Status.Walk);
            }
        }
    }

    /// <summary>
    /// 均衡方案(中转方法)
    /// </summary>
    /// <param name="allAttribute"></param>
    public void MidEquilibriumSolution(AllAttribute allAttribute)
    {
        // Gets the lowest-blood build from AllBuildMag.GetTheMinimumVolumeBuild.
        AllAttribute weakestBuild = this.JudgeBloodNumAMinimumOf(allAttribute);
        camp thisCamp = camp.blueCamp;
        // Flips the camp to search the other side's pawn line on the same professional_. For
        // example, a red TheMiddle build as weakest leads to a search for the blue camp's pawn
        // line in TheMiddle. A build of any other camp leaves thisCamp at blue.
        switch (weakestBuild.thisCamp )
        {
            case camp.blueCamp:
                thisCamp = camp.redCamp;
                break;
            case camp.redCamp:
                thisCamp = camp.blueCamp;
                break;
        }
        AllAttribute attackTarget;
        GameObjectPool.Instance.TheSpecifiedIsHavePawnLine(thisCamp, weakestBuild.professional_, out attackTarget);
        // A pawn line at that build is attacked first; without one, the unit walks to the weakest
        // build itself.
        if (attackTarget)
        {
            allAttribute.DisplacementOfTheTarget = attackTarget;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        allAttribute.DisplacementOfTheTarget = weakestBuild;
        allAttribute.SetStatus(Status.Walk);
    }

    /// <summary>
    /// 野区兵线
    /// </summary>
    /// <param name="allAttribute"></param>
    public void WildEquilibriumSolution(AllAttribute allAttribute)
    {
        // Same order as WildRadicalSolution and WildPushTheTowerPlan: wild monster, then dragon,
        // then the weakest enemy hero, then the hero from GetOutTowerHero.
        AllAttribute wildTarget = AllBuildMag.Instance.GetAwild(allAttribute);
        if (!wildTarget)
            wildTarget = AllBuildMag.Instance.GetDragon(allAttribute);
        if (wildTarget)
        {
            allAttribute.DisplacementOfTheTarget = wildTarget;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        AllAttribute weakestEnemy = GetTheEnemysWeakest(allAttribute);
        // The weakest enemy is chased only when it is not under tower protection.
        if (weakestEnemy.whetherUnderTowerProtection == WhetherUnderTowerProtection.IsNot)
        {
            allAttribute.DisplacementOfTheTarget = weakestEnemy;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        // The bool result is discarded; when no hero is found, the target and status stay as they
        // were before this call.
        GetEnemyAWildArea(allAttribute);
    }

    /// <summary>
    /// 均衡的进攻方法(中转方法)
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <param name="wildSupport"></param>
    bool EquilibriumSolutionAttackHero(AllAttribute allAttribute, WildSupport wildSupport)
    {
        // Returns true only for IsNot; IsTrue, or any other value, reports false so that
        // EquilibriumSolution runs its fallback.
        bool isOK = false;
        AllAttribute laneOpponent = AllBuildMag.Instance.GetCorrespondingToTheHero(allAttribute);
        switch (laneOpponent.whetherUnderTowerProtection)
        {
            case WhetherUnderTowerProtection.IsTrue:
                isOK = false;
                break;
            case WhetherUnderTowerProtection.IsNot:
                isOK = true;
                // Above 10% blood, the unit goes for its lane opponent; at 10% or less it flees to
                // the closest build with IsRunning set.
                if (IsBloodNumThanten(allAttribute))
                {
                    allAttribute.DisplacementOfTheTarget = laneOpponent;
                    allAttribute.SetStatus(Status.Walk);
                }
                else
                {
                    allAttribute.DisplacementOfTheTarget = allAttributeClose(allAttribute);
                    allAttribute.IsRunning = true;
                    allAttribute.SetStatus(Status.Walk);
                }
                break;
        }
        return isOK;
    }

    /// <summary>
    /// 激进方案
    /// </summary>
    public void RadicalSolution(AllAttribute allAttribute)
    {
        AllAttribute onTheLineTower = AllBuildMag.Instance.GetOnTheLineTower(allAttribute.thisCamp, allAttribute.professional_);
        // Priority order: a hero from GetOutTowerHero, then a tower from GetByAttackEnemyTower,
        // then the GetForgetTower tower.
        AllAttribute outTowerHero = GetOutTowerHero(allAttribute);
        if (outTowerHero)
        {
            allAttribute.DisplacementOfTheTarget = outTowerHero;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        outTowerHero = GetBtAttackTower(allAttribute);
        if (outTowerHero)
        {
            allAttribute.DisplacementOfTheTarget = outTowerHero;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        // Unlike ToConservative, this returns whenever that tower is already the target, whatever
        // the unit's current status.
        if (allAttribute.DisplacementOfTheTarget != AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_))
        {
            allAttribute.DisplacementOfTheTarget = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_);
        }
        else
        {
            return;
        }
        if (allAttribute.DisplacementOfTheTarget.BloodNum > 0
            && allAttribute.TheCurrentTower != allAttribute.DisplacementOfTheTarget)
        {
            allAttribute.SetStatus(Status.Walk);
        }
    }

    /// <summary>
    /// 野区兵线
    /// </summary>
    /// <param name="allAttribute"></param>
    public void WildRadicalSolution(AllAttribute allAttribute)
    {
        AllAttribute wildTarget = AllBuildMag.Instance.GetAwild(allAttribute);
        if (!wildTarget)
            wildTarget = AllBuildMag.Instance.GetDragon(allAttribute);
        if (wildTarget)
        {
            allAttribute.DisplacementOfTheTarget = wildTarget;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        AllAttribute weakestEnemy = GetTheEnemysWeakest(allAttribute);
        if (weakestEnemy.whetherUnderTowerProtection == WhetherUnderTowerProtection.IsNot)
        {
            allAttribute.DisplacementOfTheTarget = weakestEnemy;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        GetEnemyAWildArea(allAttribute);
    }

    /// <summary>
    /// 当没有人在线的方法
    /// </summary>
    public void WildPushTheTowerPlan(AllAttribute allAttribute)
    {
        AllAttribute wildTarget = AllBuildMag.Instance.GetAwild(allAttribute);
        if (!wildTarget)
            wildTarget = AllBuildMag.Instance.GetDragon(allAttribute);
        if (wildTarget)
        {
            allAttribute.DisplacementOfTheTarget = wildTarget;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        AllAttribute weakestEnemy = GetTheEnemysWeakest(allAttribute);
        if (weakestEnemy.whetherUnderTowerProtection == WhetherUnderTowerProtection.IsNot)
        {
            allAttribute.DisplacementOfTheTarget = weakestEnemy;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        GetEnemyAWildArea(allAttribute);
    }

    /// <summary>
    /// 当有人在线的方法
    /// </summary>
    public void PushTheTowerPlan(AllAttribute allAttribute)
    {
        AllAttribute attackTarget;
        // Uses the default isMyTeam true, so this looks up the unit's own camp's pawn line by camp
        // and professional_, not the enemy lookup used by the other plans.
        IsHavePawnLine(allAttribute, out attackTarget);
        if (attackTarget)
        {
            allAttribute.DisplacementOfTheTarget = attackTarget;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        AllAttribute OutTowerHero = GetOutTowerHero(allAttribute);
        if (OutTowerHero)
        {
            allAttribute.DisplacementOfTheTarget = OutTowerHero;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        OutTowerHero = GetBtAttackTower(allAttribute);
        if (OutTowerHero)
        {
            allAttribute.DisplacementOfTheTarget = OutTowerHero;
            allAttribute.SetStatus(Status.Walk);
            return;
        }
        if (allAttribute.DisplacementOfTheTarget != AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_))
        {
            allAttribute.DisplacementOfTheTarget = AllBuildMag.Instance.GetForgetTower(allAttribute.thisCamp, allAttribute.professional_);
        }
        else
        {
            return;
        }
        if (allAttribute.DisplacementOfTheTarget.BloodNum > 0
            && allAttribute.TheCurrentTower != allAttribute.DisplacementOfTheTarget)
        {
            allAttribute.SetStatus(Status.Walk);
        }
    }

    /// <summary>
    /// 是否有兵线攻击
    /// </summary>
    bool IsHavePawnLine(AllAttribute allAttribute, out AllAttribute AttackTarget, bool isMyTeam = true)
    {
        // The true branch queries the pool by camp and professional_; the false branch passes the
        // whole unit. The pool's bool is returned unchanged.
        if (isMyTeam)
        {
            return GameObjectPool.Instance.IsHavePawnLine(allAttribute.thisCamp, allAttribute.professional_, out AttackTarget);
        }
        return GameObjectPool.Instance.IsHavePawnLineEnemy(allAttribute, out AttackTarget);
    }

    /// <summary>
    /// 判断血量是否最少
    /// </summary>
    AllAttribute JudgeBloodNumAMinimumOf(AllAttribute allAttribute)
    {
        return AllBuildMag.Instance.GetTheMinimumVolumeBuild(allAttribute);
    }

    /// <summary>
    /// 是否有英雄在塔下
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    bool IsHaveHeroInTower(AllAttribute allAttribute)
    {
        if (allAttribute.isHaveHeroUnderTheTower == IsHaveHeroUnderTheTower.IsHave)
            return true;
        return false;
    }

    /// <summary>
    /// 是否有士兵在塔下
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    bool IsHaveSoldiersInTower(AllAttribute allAttribute)
    {
        if (allAttribute.isHaveSoldiersUnderTheTower == IsHaveSoldiersUnderTheTower.IsHave)
            return true;
        return false;
    }
    /// <summary>
    /// 是否有敌方士兵
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    bool IshaveEnemySoldiers(AllAttribute allAttribute)
    {
        // Any value other than noValue counts as enemy soldiers being present.
        if (allAttribute.IsHaveEnemySoldiers == OutOfTheTowerAtTheFront.noValue)
            return false;
        return true;
    }

    /// <summary>
    /// 是否有敌方英雄
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    bool IshaveEnemyHero(AllAttribute allAttribute)
    {
        // Any value other than noValue counts as an enemy hero being present.
        if (allAttribute.IsHaveEnemyHero == OutOfTheTowerAtTheFront.noValue)
            return false;
        return true;
    }

    /// <summary>
    /// 是否是虎牙
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    bool IsOutOfTower(AllAttribute allAttribute)
    {
        if (allAttribute.whetherUnderTowerProtection == WhetherUnderTowerProtection.IsTrue)
            return true;
        return false;
    }

    /// <summary>
    /// 当前血量是否大于百分之10
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    bool IsBloodNumThanten(AllAttribute allAttribute)
    {
        // The test is strict, so a ratio of exactly 0.1 returns false; this matches
        // IsVolumeIsTooLow, which treats a ratio of 0.1 or less as too low.
        if (allAttribute.BloodNum / allAttribute.BloodNumAlready > 0.1f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 逃跑最靠近的建筑
    /// </summary>
    /// <returns></returns>
    public AllAttribute allAttributeClose(AllAttribute allAttribute)
    {
        return AllBuildMag.Instance.GetCloseBuild(allAttribute);
    }
    /// <summary>
    /// 获取敌人最弱的英雄
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    public AllAttribute GetTheEnemysWeakest(AllAttribute allAttribute)
    {
        return AllBuildMag.Instance.GetTheEnemysWeakest(allAttribute.thisCamp);
    }

    /// <summary> 
    /// 获取虎牙的英雄
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <returns></returns>
    public AllAttribute GetOutTowerHero(AllAttribute allAttribute)
    {
        return AllBuildMag.Instance.GetOutTowerHero(allAttribute);
    }

    /// <summary>
    /// 获取敌方野区
    /// </summary>
    /// <returns></returns>
    bool GetEnemyAWildArea(AllAttribute allAttribute)
    {
        AllAttribute outTowerHero = AllBuildMag.Instance.GetOutTowerHero(allAttribute);
        if (outTowerHero == null)
        {
            return false;
        }
        allAttribute.DisplacementOfTheTarget = outTowerHero;
        allAttribute.SetStatus(Status.Walk);
        return true;
    }

    /// <summary>
    /// 血量是否太低
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <param name="attacker"></param>
    /// <returns></returns>
    public bool IsVolumeIsTooLow(AllAttribute allAttribute, AllAttribute attacker)
    {
        // Both ratios are current blood over BloodNumAlready; the division happens before the cast
        // to double.
        double bloodRatio = (double)(allAttribute.BloodNum / allAttribute.BloodNumAlready);
        double attackerBloodRatio = (double)(attacker.BloodNum / attacker.BloodNumAlready);
        bool isOK = false;
        // Nothing changes, and false is returned, unless the unit's own ratio is at or below 0.1.
        if (bloodRatio <= 0.1)
        {
            // Against a hero, the unit flees only if that hero is at or above 0.1. For example, a
            // unit at 0.08 hit by a hero at 0.05 stays and the method returns false. Any non-hero
            // attacker always makes it flee.
            if (attacker.screeps == IsCreeps.hero)
            {
                if (attackerBloodRatio >= 0.1)
                {
                    allAttribute.DisplacementOfTheTarget = allAttributeClose(allAttribute);
                    allAttribute.IsRunning = true;
                    allAttribute.SetStatus(Status.Walk);
                    isOK = true;
                }
            }
            else
            {
                allAttribute.DisplacementOfTheTarget = allAttributeClose(allAttribute);
                allAttribute.IsRunning = true;
                allAttribute.SetStatus(Status.Walk);
                isOK = true;
            }
        }
        return isOK;
    }


    /// <summary>
    /// 兵线是否攻击了
    /// </summary>
    /// <returns></returns>
    bool GetTowerHaveByAttack(AllAttribute allAttribute)
    {
        // Null-safe; returns true only when isHaveSoldiersUnderTheTower is IsHave.
        if (allAttribute == null)
            return false;
        if (allAttribute.isHaveSoldiersUnderTheTower == IsHaveSoldiersUnderTheTower.IsHave)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 回推敌人防御塔
    /// </summary>
    /// <returns></returns>
    AllAttribute GetBtAttackTower(AllAttribute allAttribute)
    {
        return AllBuildMag.Instance.GetByAttackEnemyTower(allAttribute);
    }
    /// <summary>
    /// Resets nothing, so IsGameOver, the scenarios and the wild-support choices keep their values.
    /// </summary>
    public override void CleanUpData()
    {
    }
}
