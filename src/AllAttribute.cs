/*
 * Holds the combat stats, money, level and behaviour state of one battlefield unit (hero, soldier,
 * tower, creep or neutral) and drives it through a status machine. SetStatus swaps the current
 * IStatusGame taken from StatusDic, calling OnExit and then OnEnter, and Update forwards every
 * frame to OnUpdate. 2D collisions keep lists of opponents in contact, enemy soldiers and allied
 * heroes nearby, and the tower being touched; a new opponent switches the unit to Attack and
 * losing the last one switches it to Idle. ByAttack applies damage with per-camp modifiers from
 * the AllBuildMag singleton and enters Death at zero blood, while StrikeKillPeople counts kills
 * and broadcasts announcements. SHengji and ASecondIncome add money and level the unit up through
 * NextLevelData.
 */
using DG.Tweening;
using GameFrameWork;
using ks.Core;
using System;
using System.Collections.Generic;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;

public class AllAttribute : MonoBehaviour
{
    /// <summary>
    /// Compared against camp.blue throughout to choose between the blue modifiers of AllBuildMag
    /// and their _R counterparts; units in camp.neutral get no health bar lookup in Awake.
    /// </summary>
    public camp thisCamp;//陣營?
    public float AttackInterval = 1;//攻擊間隔
    public Professional professional_;//職業
    public float speed = 1;//速度
    public LargeValue BloodNum;//血量
    public LargeValue AttackNum;//攻击力
    /// <summary>
    /// Acts as the maximum health: regeneration and SetBloodSliderAndText clamp BloodNum to it,
    /// hero kills raise it, and NextLevelData overwrites it from the table.
    /// </summary>
    public LargeValue BloodNumAlready;//基础血量
    /// <summary>
    /// Set to IsHave together with an add to PawnLineUnderTheTower and reset to NoHave when that
    /// list empties, so the listeners in Awake can read element 0 while it is IsHave.
    /// </summary>
    public IsHaveSoldiersUnderTheTower isHaveSoldiersUnderTheTower;//防御塔下是否有小兵
    public IsHaveHeroUnderTheTower isHaveHeroUnderTheTower;
    public WhetherUnderTowerProtection whetherUnderTowerProtection;
    public OutOfTheTowerAtTheFront outOfTheTowerAtTheFront;
    /// <summary>
    /// These two reuse the OutOfTheTowerAtTheFront values as a three-state flag: noValue, then
    /// isOutTower on collision entry, then isNotOutTower on a later exit.
    /// </summary>
    public OutOfTheTowerAtTheFront IsHaveEnemySoldiers;
    public OutOfTheTowerAtTheFront IsHaveEnemyHero;
    /// <summary>
    /// IsHave while this unit has been hit within the last 3 seconds; Update clears it and hides
    /// the health bar.
    /// </summary>
    public IsHaveHeroUnderTheTower IsByAttacking;
    public IsCreeps screeps;
    /// <summary>
    /// Set when touching any tower and cleared only when leaving that same tower.
    /// </summary>
    public AllAttribute TheCurrentTower;//当前所在的防御塔
    /// <summary>
    /// When set, SetHeroIcon always picks icon variant 4 for the camp.
    /// </summary>
    public bool ISSpaical;//吸收buff
    /// <summary>
    /// Money paid to whoever kills this unit through SHengji; NextLevelData reloads it from the
    /// table on every level-up.
    /// </summary>
    public int Economic;//擊殺獎勵
    //兵线升级
    public int LevelThis;//当前关卡
    public string PlayerName;//玩家名字
    /// <summary>
    /// Money needed for the next level; any excess carries over into TheCurrentEconomic.
    /// </summary>
    public int NextLevelNeedEconomic;
    public int TimeNum = 150;
    /// <summary>
    /// TheCurrentEconomic is spent on level-ups, while AllCurrentEconomic only ever grows here and
    /// is reported as heroInformation.MoneyNum.
    /// </summary>
    public int TheCurrentEconomic;
    /// <summary>
    /// A timestamp on the AllBuildMag.TimeNum clock; ToSpeedUp and SlowDown rescale it so the time
    /// elapsed since it shrinks or grows by a factor of 10.
    /// </summary>
    public float AlreadyTine;
    public int AllCurrentEconomic;
    public LargeValue AttackHeroFightingPower;
    /// <summary>
    /// Seconds since the last hit; ByAttack resets it to zero and Update counts it up to 3.
    /// </summary>
    private float jishi;
    public Transform mTran;
    public Status currentStatusType;
    public IStatusGame currentStatus;
    /// <summary>
    /// Units in contact that this unit treats as targets; while it is non-empty the unit stays in
    /// Attack.
    /// </summary>
    public List<AllAttribute> allAttributes;
    /// <summary>
    /// The attacker whose hit took this unit from alive to dead.
    /// </summary>
    public AllAttribute allAttributeKillMe;
    public AllAttribute CurrentTarget;
    public AllAttribute DisplacementOfTheTarget;//位移目标
    public HeroInformation heroInformation;//统计英雄信息
    public List<AllAttribute> PawnLineUnderTheTower;//防御塔下兵
    public List<AllAttribute> UnderTowerHero;//塔下英雄
    public bool IsRunning;
    /// <summary>
    /// KillNum and NumberOfConsecutive count kills since the last death; NumberOfConsecutiveDeaths
    /// counts kills chained with gaps of at most 60 TimeNum units. SetStatus(Death) zeroes all
    /// three.
    /// </summary>
    private int KillNum;
    private int NumberOfConsecutiveDeaths;
    private int NumberOfConsecutive;
    /// <summary>
    /// The last three distinct heroes that hit this unit, with the oldest dropped first.
    /// </summary>
    public List<AllAttribute> injurerAllAttributes;//记录受攻击的英雄
    /// <summary>
    /// Only statuses that have an entry here can be entered; SetStatus ignores the rest.
    /// </summary>
    protected Dictionary<Status, IStatusGame> StatusDic = new Dictionary<Status, IStatusGame>();
    /// <summary>
    /// Share of the victim's Economic paid for an assist: Economic 25 gives (int)12.5 = 12.
    /// </summary>
    private float ZHugongxishu = 0.5f;
    public Sprite OriginalPicture;
    /// <summary>
    /// Multiplier applied to the table health and attack in NextLevelData.
    /// </summary>
    public LargeValue TheCoefficientOf = 1;
    /// <summary>
    /// Health bar root, looked up in Awake for units outside camp.neutral; spriteRenderer and
    /// textMeshPro are its fill and label.
    /// </summary>
    public GameObject xuetiao;
    private SpriteRenderer spriteRenderer;
    private TextMeshPro textMeshPro;
    private float TimeNumKill;
    //初始化
    public virtual void Awake()
    {
        // The lists are created before any collision or message can arrive, because the callbacks
        // read them without null checks.
        injurerAllAttributes = new List<AllAttribute>();
        allAttributes=new List<AllAttribute>();
        PawnLineUnderTheTower = new List<AllAttribute>();
        UnderTowerHero = new List<AllAttribute>();
        // Only AWild units react to TowerByAttack. A living unit whose own tower is hit, and which
        // is not attacking, walks to the first enemy soldier under it, or else to the first unit
        // in the tower's contact list; if another allied tower is hit, it walks to that tower.
        if(professional_==Professional.AWild)//联野日常
        {
            Messenger.AddListener<AllAttribute>("TowerByAttack", (alAttribute) =>
            {
                if (alAttribute.thisCamp == thisCamp)
                {
                    //如果不是当前的塔受攻击
                    if (currentStatusType != Status.Death)
                    {
                        if (TheCurrentTower == alAttribute)
                        {
                            if (currentStatusType != Status.Attack)//不等于攻击状态
                            {

                                if (alAttribute.isHaveSoldiersUnderTheTower == IsHaveSoldiersUnderTheTower.IsHave)//别人有小兵
                                {
                                    DisplacementOfTheTarget = alAttribute.PawnLineUnderTheTower[0];
                                    SetStatus(Status.Walk);
                                }
                                else if (alAttribute.isHaveHeroUnderTheTower == IsHaveHeroUnderTheTower.IsHave)//别人有英雄
                                {
                                    DisplacementOfTheTarget = alAttribute.allAttributes[0];
                                    SetStatus(Status.Walk);
                                }
                            }

                        }
                        else
                        {
                            DisplacementOfTheTarget = alAttribute;
                            SetStatus(Status.Walk);
                        }

                    }
                }
            });
        }


        // Heroes get the same reaction for HighlandEmergency, plus a timer keyed by the object's
        // name, which is the same key GameOverAi unregisters.
        if (screeps==IsCreeps.hero)//高地紧急调配老路牌
        {
            Messenger.AddListener<AllAttribute>("HighlandEmergency", (alAttribute) =>
            {
                if (alAttribute.thisCamp == thisCamp)
                {
                    //如果不是当前的塔受攻击
                    if (currentStatusType != Status.Death)
                    {
                        if (TheCurrentTower == alAttribute)
                        {
                            if (currentStatusType != Status.Attack)//不等于攻击状态
                            {

                                if (alAttribute.isHaveSoldiersUnderTheTower == IsHaveSoldiersUnderTheTower.IsHave)//别人有小兵
                                {
                                    DisplacementOfTheTarget = alAttribute.PawnLineUnderTheTower[0];
                                    SetStatus(Status.Walk);
                                }
                                else if (alAttribute.isHaveHeroUnderTheTower == IsHaveHeroUnderTheTower.IsHave)//别人有英雄
                                {
                                    DisplacementOfTheTarget = alAttribute.allAttributes[0];
                                    SetStatus(Status.Walk);
                                }
                            }
                        }
                        else
                        {
                            DisplacementOfTheTarget = alAttribute;
                            SetStatus(Status.Walk);
                        }
                    }
                }
            });

            GameTimer.Instance.Register(transform.name, 1000, 0, (param, inp, inp1) =>
              {
                  // Ticks do nothing while no game is running or while Zanting is set.
                  if (!BaseMonoInstance<AllBuildMag>.Instance.IsGameing || BaseMonoInstance<AllBuildMag>.Instance.Zanting)

                  { return; }


                  //经济

                  ASecondIncome(BaseMonoInstance<AllBuildMag>.Instance.ASecondIncomeMonery);//一秒钱+1.2.3

                  //回血
                  if (this.BloodNum < this.BloodNumAlready)
                  {

                      if (this.thisCamp == camp.blue)
                      {
                          this.BloodNum += BaseMonoInstance<AllBuildMag>.Instance.GetHhuifuBlood + BloodNumAlready * BaseMonoInstance<AllBuildMag>.Instance.GetBloodEverySecond;
                      }
                      else
                      {
                          this.BloodNum += BaseMonoInstance<AllBuildMag>.Instance.GetHhuifuBlood_R + BloodNumAlready * BaseMonoInstance<AllBuildMag>.Instance.GetBloodEverySecond_R;
                      }


                  }
                  else
                  {
                      this.BloodNum = this.BloodNumAlready;
                  }





              }, false, null);
        }


        // Every unit except soldiers drops its named timers at game over; the keys must match the
        // ones used in Register.
        if (screeps != IsCreeps.soldiers)
        {

            Messenger.AddListener(nameof(MessengerEventDefine.GameOverAi), () =>
            {
                GameTimer.Instance.UnRegister("TheResurrection_" + name);
                GameTimer.Instance.UnRegister(name);
                GameTimer.Instance.UnRegister("BackHome_" + name);
            });
        }

        if (thisCamp != camp.neutral)
        {
            // Resolves the bar root, its fill sprite and its number label by child name;
            // SetBloodSliderAndText needs the last two.
            xuetiao = GameFrameWork.UnityHelper.GetTheChildNodeComponetScripts<SpriteRenderer>(gameObject, "xuetiao").gameObject;
            this.spriteRenderer = GameFrameWork.UnityHelper.GetTheChildNodeComponetScripts<SpriteRenderer>(xuetiao, "xuetiao-1");
            textMeshPro = GameFrameWork.UnityHelper.GetTheChildNodeComponetScripts<TextMeshPro>(xuetiao, "BloodNum");
        }
    }

    //状态机
    public void SetStatus(Status type)
    {
        // AnEmptyPlace units never change status, and no status changes once ActionPlan reports
        // game over.
        if (professional_ == Professional.AnEmptyPlace)
        {
            return;
        }
        if (BaseInstance<ActionPlan>.Instance.IsGameOver)
        {
            return;
        }

        //人类回城移动时不接受非走的状态
        if (screeps == IsCreeps.hero && IsRunning && type != Status.Walk)
        {
            return;
        }


        // An unknown status leaves the current state and currentStatusType untouched.
        if (!StatusDic.ContainsKey(type))
        {
            return;
        }

        // The old state exits before the new one enters; currentStatus is null on the first call.
        // Requesting the current status again still runs exit and enter.
        if (currentStatus != null)
        {
            currentStatus.OnExit(this);
        }
        // The type is stored before OnEnter so the entering state already sees the new value.
        currentStatusType = type;
        currentStatus = StatusDic[type];
        currentStatus.OnEnter(this);

        // Dying ends every kill streak.
        if (type == Status.Death)
        {
            KillNum = 0;
            NumberOfConsecutiveDeaths = 0;
            NumberOfConsecutive = 0;
        }
    }

    /// <summary>
    /// Applies one hit from the given unit and reports through statusType either Death or the
    /// status the unit is now in.
    /// </summary>
    public virtual void ByAttack(AllAttribute allAttribute, out Status statusType)
    {
        // Marks the unit as recently hit and restarts the 3-second timer that Update uses to hide
        // the bar.
        IsByAttacking = IsHaveHeroUnderTheTower.IsHave;
        jishi = 0f;
        // Hero attackers are remembered, and the attacker's camp picks the modifier set. New blood
        // = B*(1+proportion) + flat - (A*(1+double) + add)*(1+loss). For B 1000, A 100, double
        // 0.5, add 10, loss 0.2 and zero heal terms, that is 1000 - 160*1.2 = 808.
        if (allAttribute.screeps == IsCreeps.hero)
        {
            if (!injurerAllAttributes.Contains(allAttribute))
            {
                injurerAllAttributes.Add(allAttribute);
                if (injurerAllAttributes.Count > 3)
                {
                    injurerAllAttributes.RemoveAt(0);
                }
            }

            if (allAttribute.thisCamp == camp.blue)
            {
                this.BloodNum = this.BloodNum * (1 + BaseMonoInstance<AllBuildMag>.Instance.AllPlayerAddBloodproportion) + BaseMonoInstance<AllBuildMag>.Instance.AllPlayerAddBlood - (allAttribute.AttackNum * (1 + BaseMonoInstance<AllBuildMag>.Instance.AttackDouble) + BaseMonoInstance<AllBuildMag>.Instance.AddAttack) * (1 + BaseMonoInstance<AllBuildMag>.Instance.EveryLossDamage);
            }
            else
            {
                this.BloodNum = this.BloodNum * (1 + BaseMonoInstance<AllBuildMag>.Instance.AllPlayerAddBloodproportion_R) + BaseMonoInstance<AllBuildMag>.Instance.AllPlayerAddBlood_R - (allAttribute.AttackNum * (1 + BaseMonoInstance<AllBuildMag>.Instance.AttackDouble_R) + BaseMonoInstance<AllBuildMag>.Instance.AddAttack_R) * (1 + BaseMonoInstance<AllBuildMag>.Instance.EveryLossDamage_R);
            }
        }
        else
        {
            // Non-hero attackers deal their raw AttackNum with no modifiers.
            BloodNum -= allAttribute.AttackNum;
        }

        if (currentStatusType != Status.Death)
        {
            // The hit effect and floating number appear only on a living unit; the number shows
            // the attacker's AttackNum, not the computed loss.
            BaseMonoInstance<TheSpeciaEffectMag>.Instance.SetEffect(0, transform, true);
            BaseMonoInstance<TheSpeciaEffectMag>.Instance.BloodNumShow(transform, (string)allAttribute.AttackNum);
        }


        // Killer and DeathNum are recorded only on the transition into Death, so further hits on a
        // dead unit do not count again.
        if (BloodNum <= 0)
        {
            statusType = Status.Death;

            xuetiao.SetActive(false);
            if (currentStatusType != Status.Death)
            {
                allAttributeKillMe = allAttribute;
                heroInformation.DeathNum++;//所有死亡次数
                SetStatus(Status.Death);
            }
        }
        else
        {
            statusType = currentStatusType;
        }
        // The bar is shown for any positive health after a hit; SetBloodSliderAndText then clamps
        // BloodNum to the 0..maximum range and redraws.
        xuetiao.SetActive(BloodNum > 0);
        SetBloodSliderAndText();
    }

    //完成击杀处理逻辑
    public void StrikeKillPeople(AllAttribute allAttribute)
    {
        KillNum++;
        NumberOfConsecutive++;

        // If more than 60 TimeNum units have passed since the last kill, the multi-kill chain
        // restarts. With kills at 100 and 150 the chain reaches 2, and a third kill at 215 resets
        // it to 1.
        if (NumberOfConsecutiveDeaths != 0 && BaseMonoInstance<AllBuildMag>.Instance.TimeNum - TimeNumKill > 60)
        {
            NumberOfConsecutiveDeaths = 0;
        }
        NumberOfConsecutiveDeaths++;
        TimeNumKill = BaseMonoInstance<AllBuildMag>.Instance.TimeNum;

        // Only a hero killing a hero gains stats and bounty. The same amount is added to current
        // and maximum health.
        if (allAttribute.screeps == IsCreeps.hero)
        {
            if (screeps == IsCreeps.hero)
            {
                if (this.thisCamp == camp.blue)
                {
                    BloodNum += BaseMonoInstance<AllBuildMag>.Instance.EveryKillAddBlood;
                    BloodNumAlready += BaseMonoInstance<AllBuildMag>.Instance.EveryKillAddBlood;
                    AttackNum += BaseMonoInstance<AllBuildMag>.Instance.EveryKillAttack;
                    TheCurrentEconomic = TheCurrentEconomic + BaseMonoInstance<AllBuildMag>.Instance.KillBounty;
                    AllCurrentEconomic = AllCurrentEconomic + BaseMonoInstance<AllBuildMag>.Instance.KillBounty;
                }
                else
                {
                    BloodNum += BaseMonoInstance<AllBuildMag>.Instance.EveryKillAddBlood_R;
                    BloodNumAlready += BaseMonoInstance<AllBuildMag>.Instance.EveryKillAddBlood_R;
                    AttackNum += BaseMonoInstance<AllBuildMag>.Instance.EveryKillAttack_R;
                    TheCurrentEconomic = TheCurrentEconomic + BaseMonoInstance<AllBuildMag>.Instance.KillBounty_R;
                    AllCurrentEconomic = AllCurrentEconomic + BaseMonoInstance<AllBuildMag>.Instance.KillBounty_R;
                }
            }
        }
        // A kill counts as revenge when the victim's own kill chain had reached 3 or more.
        bool ISIs = false;
        if (!ISIs && allAttribute.NumberOfConsecutiveDeaths >= 3)//复仇广播
        {
            ISIs = true;
        }

        //死亡广播
        if (this.thisCamp == camp.blue)
        {
            if (!ISIs)
            {
                if (NumberOfConsecutive == 1)
                {
                    Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(8).TheTextContent);
                }
                if (NumberOfConsecutive == 3)
                {
                    Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(9).TheTextContent);
                }
                else if (NumberOfConsecutive == 4)
                {
                    Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(10).TheTextContent);
                }
                else if (NumberOfConsecutive == 5)
                {
                    Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(11).TheTextContent);
                }
                else if (NumberOfConsecutive == 6)
                {
                    Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(12).TheTextContent);
                }
                else if (NumberOfConsecutive == 7)
                {
                    Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(13).TheTextContent);
                }
                else if (NumberOfConsecutive >= 8)
                {
                    Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(14).TheTextContent);
                }
            }
            else
            {
                Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(15).TheTextContent);
            }

            //多杀
            if (NumberOfConsecutiveDeaths == 3)
            {
                Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(16).TheTextContent);
            }
            else if (NumberOfConsecutiveDeaths == 4)
            {
                Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(17).TheTextContent);
            }
            else if (NumberOfConsecutiveDeaths == 5)
            {
                Messenger.Broadcast("BoBO", (int)professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(18).TheTextContent);
            }
        }
        else
        {
            // Other killers announce with the victim's professional_ minus 1. Streak messages then
            // use a random index from 0 to 4, since the integer Random.Range excludes its maximum;
            // a streak of 4 reuses the same config entry as the blue side.
            if (ISIs)
            {
                Messenger.Broadcast("BoBO", (int)allAttribute.professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(19).TheTextContent);
            }
            else
            {
                Messenger.Broadcast("BoBO", (int)allAttribute.professional_ - 1, BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(20).TheTextContent);
            }

            if(NumberOfConsecutive==3)
            {
            Messenger.Broadcast("BoBO", UnityEngine.Random.Range(0, 5), BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(22).TheTextContent);

            }
            else
            if (NumberOfConsecutive == 4)
            {
                Messenger.Broadcast("BoBO", UnityEngine.Random.Range(0, 5), BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(10).TheTextContent);
            }
            else if (NumberOfConsecutive == 5)
            {
                Messenger.Broadcast("BoBO", UnityEngine.Random.Range(0, 5), BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(23).TheTextContent);
            }
            else if (NumberOfConsecutive == 6)
            {

                Messenger.Broadcast("BoBO", UnityEngine.Random.Range(0, 5), BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(24).TheTextContent);
            }
            else if (NumberOfConsecutive == 7)
            {
                Messenger.Broadcast("BoBO", UnityEngine.Random.Range(0, 5), BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(25).TheTextContent);
            }
            else if (NumberOfConsecutive >= 8)
            {
                Messenger.Broadcast("BoBO", UnityEngine.Random.Range(0, 5), BaseInstance<TheLive>.Instance.GetBroadcastContentConfg(26).TheTextContent);
            }


        }





        // Mirrors the kill counter into the shared statistics object.
        heroInformation.KillNum = KillNum;
    }


    //物理状态
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Colliders without an AllAttribute are ignored.
        var obj = collision.transform.GetComponent<AllAttribute>();
        if (!obj)
        {
            return;
        }

        // && binds tighter than ||, so any unit from the other non-neutral camp is a target, and
        // so are creeps and dragons of any camp. Adding a new target always enters Attack.
        if (obj.thisCamp != this.thisCamp && obj.thisCamp != camp.neutral || obj.screeps == IsCreeps.IsCreepTrue || obj.screeps == IsCreeps.dragon)
        {
            if (!allAttributes.Contains(obj))
            {

                allAttributes.Add(obj);

                if (allAttributes.Count > 0)
                {
                    SetStatus(Status.Attack);
                }
            }
        }

        //如果是防御塔下的小兵
        if (obj.thisCamp != this.thisCamp && obj.screeps == IsCreeps.soldiers)
        {
            PawnLineUnderTheTower.Add(obj);
            isHaveSoldiersUnderTheTower = IsHaveSoldiersUnderTheTower.IsHave;
        }

        if (obj.thisCamp == this.thisCamp && obj.screeps == IsCreeps.hero)
        {
            UnderTowerHero.Add(obj);
        }
        // A hero touching a tower of its own camp counts as protected until it leaves.
        if (screeps == IsCreeps.hero)
        {
            if (obj.thisCamp == thisCamp)//英雄碰撞防御塔
            {
                if (obj.screeps == IsCreeps.Tower)
                {
                    whetherUnderTowerProtection = WhetherUnderTowerProtection.IsTrue;
                }
            }

        }



        // While a flag is still noValue, a hero or soldier among the targets moves it to
        // isOutTower.
        foreach (AllAttribute allAttribute in allAttributes)
        {
            if (IsHaveEnemyHero == OutOfTheTowerAtTheFront.noValue && allAttribute.screeps == IsCreeps.hero)
            {
                IsHaveEnemyHero = OutOfTheTowerAtTheFront.isOutTower;
            }

            if (IsHaveEnemySoldiers == OutOfTheTowerAtTheFront.noValue && allAttribute.screeps == IsCreeps.soldiers)
            {
                IsHaveEnemySoldiers = OutOfTheTowerAtTheFront.isOutTower;
            }
        }
        // A tower of either camp becomes TheCurrentTower.
        if (obj.screeps == IsCreeps.Tower)
        {
            TheCurrentTower = obj;

        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        var obj = collision.transform.GetComponent<AllAttribute>();


        if (!obj)
        {
            return;
        }
        // Losing the last target returns the unit to Idle.
        if (allAttributes.Contains(obj))
        {
            allAttributes.Remove(obj);//当前离开视野范围敌人

            if (allAttributes.Count <= 0)
            {
                SetStatus(Status.Idle);
            }
        }

        // The soldier flag is cleared only once no tracked soldier remains.
        if (PawnLineUnderTheTower.Contains(obj))
        {
            PawnLineUnderTheTower.Remove(obj);
            if (PawnLineUnderTheTower.Count <= 0)
            {
                isHaveSoldiersUnderTheTower = IsHaveSoldiersUnderTheTower.NoHave;
            }
        }
        if (UnderTowerHero.Contains(obj))
        {
            UnderTowerHero.Remove(obj);
            
        }

        if (screeps == IsCreeps.hero)//人类作为视角
        {
            if (obj.thisCamp == thisCamp)//英雄碰撞防御塔
            {
                if (obj.screeps == IsCreeps.Tower)
                {
                    whetherUnderTowerProtection = WhetherUnderTowerProtection.IsNot;
                }
            }
        }

        // A lane hero or soldier (not AWild) leaving the tower that GetForgetTower returns for its
        // camp and lane marks itself as out past that tower.
        if (professional_ != Professional.AWild)//五路除野
        {
            if (screeps == IsCreeps.hero || screeps == IsCreeps.soldiers)
            {
                if (obj == BaseMonoInstance<AllBuildMag>.Instance.GetForgetTower(this.thisCamp, this.professional_))
                {
                    outOfTheTowerAtTheFront = OutOfTheTowerAtTheFront.isOutTower;
                }
            }
        }


        // A flag at isOutTower becomes isNotOutTower if a matching unit is still among the targets
        // after the exit.
        foreach (AllAttribute allAttribute in allAttributes)
        {
            if (IsHaveEnemyHero == OutOfTheTowerAtTheFront.isOutTower && allAttribute.screeps == IsCreeps.hero)
            {
                IsHaveEnemyHero = OutOfTheTowerAtTheFront.isNotOutTower;
            }

            if (IsHaveEnemySoldiers == OutOfTheTowerAtTheFront.isOutTower && allAttribute.screeps == IsCreeps.soldiers)
            {

                IsHaveEnemySoldiers = OutOfTheTowerAtTheFront.isNotOutTower;
            }
        }
        // Leaving some other tower keeps the current one.
        if (obj.screeps == IsCreeps.Tower)
        {
            if (obj==TheCurrentTower)
            {
                TheCurrentTower = null;
            }
        }
    }

    //升级方法
    public void SHengji(AllAttribute allAttribute, bool IsZhuGong = false)
    {
        if (IsZhuGong)
        {
            TheCurrentEconomic = TheCurrentEconomic + (int)(allAttribute.Economic * ZHugongxishu);
            AllCurrentEconomic = AllCurrentEconomic + (int)(allAttribute.Economic * ZHugongxishu);
        }
        else
        {
            TheCurrentEconomic = TheCurrentEconomic + allAttribute.Economic;
            AllCurrentEconomic = AllCurrentEconomic + allAttribute.Economic;
        }

        // With 100 needed, 90 held and 30 gained, the unit has 120, levels up and keeps 20; below
        // level 18 only.
        if (TheCurrentEconomic >= NextLevelNeedEconomic && LevelThis < 18)
        {
            TheCurrentEconomic = TheCurrentEconomic - NextLevelNeedEconomic;
            LevelThis++;
            heroInformation.LevelNum = LevelThis;
            NextLevelData(LevelThis);
        }
        // Listeners receive the updated statistics and a combat-data change after every payout,
        // even without a level-up.
        heroInformation.MoneyNum = AllCurrentEconomic;
        Messenger.Broadcast("HeroInformation", heroInformation);
        Messenger.Broadcast(nameof(MessengerEventDefine.CombatDataChange));
    }

    /// <summary>
    /// Called once per timer tick with AllBuildMag's base income; the camp bonus is added on top,
    /// and the level-up rule is the same as in SHengji.
    /// </summary>
    public void ASecondIncome(int Num)
    {
        if (this.thisCamp == camp.blue)
        {
            TheCurrentEconomic = TheCurrentEconomic + Num + BaseMonoInstance<AllBuildMag>.Instance.EvenySecondGetMonery;
            AllCurrentEconomic = AllCurrentEconomic + Num + BaseMonoInstance<AllBuildMag>.Instance.EvenySecondGetMonery;
        }
        else
        {
            TheCurrentEconomic = TheCurrentEconomic + Num + BaseMonoInstance<AllBuildMag>.Instance.EvenySecondGetMonery_R;
            AllCurrentEconomic = AllCurrentEconomic + Num + BaseMonoInstance<AllBuildMag>.Instance.EvenySecondGetMonery_R;
        }
        if (TheCurrentEconomic >= NextLevelNeedEconomic && LevelThis < 18)
        {
            TheCurrentEconomic = TheCurrentEconomic - NextLevelNeedEconomic;
            LevelThis++;
            heroInformation.LevelNum = LevelThis;
            NextLevelData(LevelThis);
        }
        heroInformation.MoneyNum = AllCurrentEconomic;
        Messenger.Broadcast("HeroInformation", heroInformation);
        Messenger.Broadcast(nameof(MessengerEventDefine.CombatDataChange));
    }
    //等级升级信息
    public void NextLevelData(int LevelNum)
    {
        // Level 18 or higher returns unchanged, so the level-up that reaches 18 raises LevelThis
        // without new stats.
        if (LevelNum >= 18)
        {
            return;
        }

        // Reads the table row for the level. For table blood 500, coefficient 2 and bonus 50, both
        // current and maximum become 1050, which fully heals the unit and replaces any earlier
        // kill bonuses to the maximum.
        var npcdata = BaseInstance<AiTableConfg>.Instance.GetNpcDataOfIndex(LevelNum);
        if (thisCamp == camp.blue)
        {
            //升级属性
            this.BloodNum = this.BloodNumAlready = npcdata.BloodNum * TheCoefficientOf + BaseMonoInstance<AllBuildMag>.Instance.EveryUpLevelAddBlood;
            //攻击力
            this.AttackNum = npcdata.AttackNum * TheCoefficientOf * (1 + BaseMonoInstance<AllBuildMag>.Instance.EvenryUpLevelAttack);
        }
        else
        {
            this.BloodNum = this.BloodNumAlready = npcdata.BloodNum * TheCoefficientOf + BaseMonoInstance<AllBuildMag>.Instance.EveryUpLevelAddBlood_R;
            this.AttackNum = npcdata.AttackNum * TheCoefficientOf * (1 + BaseMonoInstance<AllBuildMag>.Instance.EvenryUpLevelAttack_R);
        }
        Economic = npcdata.Economic;
        // The cost of the next level comes from the table, based on the new level.
        NextLevelNeedEconomic = BaseInstance<AiTableConfg>.Instance.nextNeed(LevelNum, 1);
        SetBloodSliderAndText();
    }
    public void BackHome()//回主堡
    {


        // Clearing IsRunning lets SetStatus accept non-Walk statuses again. After the 2000 delay
        // the bar is hidden, and the unit respawns only if it is still walking.
        IsRunning = false;
        BaseMonoInstance<TheSpeciaEffectMag>.Instance.SetEffect(2, transform, false);

        GameTimer.Instance.Register("BackHome_" + name, 2000, 1, (parm, inp, inp1) =>
        {

            xuetiao.SetActive(false);

            if (currentStatusType == Status.Walk)
                SetStatus(Status.Spawn);

        }, false, null);

    }
    //加速两倍-------
    public void ToSpeedUp()
    {
        // Scales by 10 and keeps the elapsed time proportional: with TimeNum 100 and AlreadyTine
        // 40, the elapsed 60 becomes 6, so AlreadyTine becomes 94. SlowDown is the exact inverse,
        // so the two calls must be paired.
        speed *= 10;
        AttackInterval /= 10;
        AlreadyTine = BaseMonoInstance<AllBuildMag>.Instance.TimeNum - (BaseMonoInstance<AllBuildMag>.Instance.TimeNum - AlreadyTine) / 10;
        TimeNum /= 10;
    }
    public void SlowDown()
    {
        speed /= 10;
        AttackInterval *= 10;
        AlreadyTine = BaseMonoInstance<AllBuildMag>.Instance.TimeNum - (BaseMonoInstance<AllBuildMag>.Instance.TimeNum - AlreadyTine) * 10;
        TimeNum *= 10;
    }

    /// <summary>
    /// Builds the camp prefix plus the professional's digit; professionals not listed get no digit,
    /// and ISSpaical forces digit 4. The load is not awaited, so the sprite changes once loading
    /// finishes.
    /// </summary>
    public void SetHeroIcon(Professional professional)
    {
        string Picturename = "";
        if (this.thisCamp == camp.blue)
        {
            Picturename += "lan-";
        }
        else
        {
            Picturename += "hong-";
        }

        switch (professional)
        {
            case Professional.OnTheRoad:
                Picturename += "2";
                break;
            case Professional.UnderTheRoad:
                Picturename += "3";
                break;
            case Professional.TheMiddle:
                Picturename += "1";
                break;
            case Professional.AWild:
                Picturename += "5";
                break;
            case Professional.Auxiliary:
                Picturename += "4";
                break;
        }


        if (this.thisCamp == camp.blue)
        {
            if (ISSpaical)
            {
                Picturename = "lan-4";
            }

        }
        else
        {
            if (ISSpaical)
            {
                Picturename = "hong-4";
            }
        }

        GetSprite("Atlas/PublicSprites/" + Picturename + ".png", transform.GetComponent<SpriteRenderer>());


    }

    // 血条
    public void SetBloodSliderAndText()
    {

        // Clamps BloodNum into the 0..maximum range before drawing. The full bar is 0.52 wide, so
        // 250 of 1000 gives a width of 0.13.
        if (this.BloodNum.Value < 0)
        {
            this.BloodNum = 0;
        }
        if (this.BloodNum > this.BloodNumAlready)
        {
            this.BloodNum = this.BloodNumAlready;
        }

        this.spriteRenderer.size = new Vector2((float)(this.BloodNum / this.BloodNumAlready * 0.52).Value, this.spriteRenderer.size.y);
        this.textMeshPro.text = $"{this.BloodNum.Value}/{this.BloodNumAlready.Value}";
    }
    /// <summary>
    /// Awaits the load through UIHelper, puts the loaded sprite on the renderer and also returns
    /// it.
    /// </summary>
    public async System.Threading.Tasks.Task<UnityEngine.Sprite> GetSprite(string FillName, SpriteRenderer Img)
    {
        AsyncOperationHandle<Sprite> CurrentImgSprite = await UI.UIHelper.loadT<Sprite>(FillName);
        Img.sprite = CurrentImgSprite.Result;
        return CurrentImgSprite.Result;
    }

    private void Update()
    {
        // Hides the bar 3 seconds after the last hit; this check runs even after game over.
        if(IsByAttacking==IsHaveHeroUnderTheTower.IsHave)
        {
            jishi += Time.deltaTime;
            if(jishi >= 3)
            {
                xuetiao.SetActive(false);
                IsByAttacking = IsHaveHeroUnderTheTower.NoHave;
            }
        }
        
        
        // After game over, states stop receiving OnUpdate.
        if (BaseInstance<ActionPlan>.Instance.IsGameOver)
        {
            return;
        }

        if (currentStatus != null)
        {
            currentStatus.OnUpdate(this);
        }
    }
}
