/*
 * Controls an enemy hero. Awake caches the transform and Seeker, registers the shared player
 * states and subscribes to "TowerByAttack". InitBehaviour builds a coloured display name from camp
 * and lane, resets the position, enters Spawn and reloads stats from AiTableConfg scaled by a
 * coefficient. It then resets economy and broadcasts a fresh HeroInformation. ByAttack and the
 * tower handler redirect heroes by switching them to Walk with a new DisplacementOfTheTarget.
 */
using Pathfinding;
using UnityEngine;
/// <summary>
/// 敌方英雄控制
/// </summary>
public class Enemy_Mag : AllAttribute
{
    public Seeker seeker;
    public override void Awake()
    {
        base.Awake();
        mTran = this.transform;
        seeker = this.GetComponent<Seeker>();
        Init();
        GameFrameWork.Messenger.AddListener<AllAttribute>("TowerByAttack", TowerByAttack);
    }
    /// <summary>
    ///  行为指派
    /// </summary>
    private void Init()
    {
        // Enemy heroes reuse the Player_* state classes, so changes to those classes affect both
        // sides.
        StatusDic[Status.Spawn] = new Player_Spawn();
        StatusDic[Status.Idle] = new Player_Idle();
        StatusDic[Status.Walk] = new Player_Walk();
        StatusDic[Status.Attack] = new Player_Attack();
        StatusDic[Status.Death] = new Player_Death();
    }
    /// <summary>
    /// 初始化自己的行为
    /// </summary>
    public void InitBehaviour(int xishu)
    {


        //设置昵称
        this.heroInformation = new HeroInformation();
        // The name is rebuilt from scratch each time, so repeated initialisation does not stack
        // prefixes.
        PlayerName = null;
        if (thisCamp == camp.WoState)
        {
            PlayerName += "<color=#348be8>蓝方</color>";
        }
        else
        {
            PlayerName += "<color=#ec4f4f>红方</color>";
        }
        switch (professional_)
        {
            case Professional.OnTheRoad:
                PlayerName += "上路";
                break;
            case Professional.UnderTheRoad:
                PlayerName += "下路";
                break;
            case Professional.TheMiddle:
                PlayerName += "中路";
                break;
            case Professional.AWild:
                PlayerName += "打野";
                break;
            case Professional.Auxiliary:
                PlayerName += "辅助";
                break;
        }
        if (professional_ == Professional.UnderTheRoad && ISSpaical)
        {
            // For a special bottom-lane hero, the whole name is replaced, camp prefix included,
            // with the red auxiliary label.
            PlayerName = "<color=#ec4f4f>红方</color>辅助";
        }
        this.transform.localPosition = new Vector3(0, 0, 0);
        transform.gameObject.SetActive(true);
        TheCoefficientOf = xishu;
        SetStatus(Status.Spawn);

        // Blood and attack scale with xishu. For example, with index 3 holding 100 and xishu 4,
        // blood is 400.
        this.BloodNum = this.BloodNumAlready = BaseInstance<AiTableConfg>.Instance.DataByIndex(3) * TheCoefficientOf;
        this.Economic = BaseInstance<AiTableConfg>.Instance.DataByIndex(4);
        this.speed = BaseInstance<AiTableConfg>.Instance.DataByIndex(5);
        this.AttackNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(2) * TheCoefficientOf;
        this.LevelThis = BaseInstance<AiTableConfg>.Instance.DataByIndex(0);
        this.AttackInterval = BaseInstance<AiTableConfg>.Instance.DataByIndex(24);
        // This is the economy needed to advance one level from the configured starting level.
        this.NextLevelNeedEconomic = BaseInstance<AiTableConfg>.Instance.nextNeed(LevelThis, 1);
        TheCurrentEconomic = 0;
        // This starting economy matches the MoneyNum broadcast below.
        AllCurrentEconomic = 300;
        heroInformation.IsSpaila = ISSpaical;
        heroInformation.professional = professional_;
        heroInformation.campThis = thisCamp;
        heroInformation.MoneyNum = 300;
        heroInformation.LevelNum = 1;
        heroInformation.KillNum = 0;
        heroInformation.AuxiliaryNum = 0;
        heroInformation.PowerNum = 0;
        //通知
        GameFrameWork.Messenger.Broadcast<HeroInformation>("HeroInformation", heroInformation);
        SetHeroIcon(professional_);
        xuetiao.SetActive(false);

    }
    /// <summary>
    /// 受到攻击
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <param name="statusType"></param>
    public override void ByAttack(AllAttribute allAttribute, out Status statusType)
    {
        base.ByAttack(allAttribute, out statusType);
        if (BloodNum > 0)
        {
            // When the surviving hero is hit, the attacker is acted on. With no pawns under the
            // tower, the attacker runs toward the target ActionPlan picks. Otherwise ActionPlan
            // decides whether its health is too low.
            if (allAttribute.PawnLineUnderTheTower.Count == 0)
            {

                allAttribute.DisplacementOfTheTarget = BaseInstance<ActionPlan>.Instance.allAttributeClose(allAttribute);
                allAttribute.IsRunning = true;
                allAttribute.SetStatus(Status.Walk);
            }
            else
            {
                BaseInstance<ActionPlan>.Instance.IsVolumeIsTooLow(this, allAttribute);
            }
        }
    }
    /// <summary>
    /// 自己防御塔受到攻击
    /// </summary>
    /// <param name="allAttribute"></param>
    void TowerByAttack(AllAttribute allAttribute)
    {
        //攻击自己的防御塔 如果  队伍一样 ，职业一样  则加入队伍 攻击敌人
        if (allAttribute.thisCamp == thisCamp)
        {
            if (allAttribute.professional_ == professional_)
            {
                DisplacementOfTheTarget = allAttribute;
                // The list is copied, so later removals by either hero do not change the other's
                // targets.
                allAttributes = new System.Collections.Generic.List<AllAttribute>(allAttribute.allAttributes);
                this.SetStatus(Status.Walk);
            }
        }
    }
    /// <summary>
    /// 走出防御塔范围时
    /// </summary>
    /// <param name="allAttribute"></param>
    void LineOutofTheTower(AllAttribute allAttribute)
    {

        // This reacts only to the opposite camp's hero in the same lane and sends this hero
        // walking toward it.
        if (allAttribute.thisCamp != thisCamp)
        {
            //当自己在攻击塔  或者自己被塔摧毁了
            if (allAttribute.professional_ == professional_)
            {
                DisplacementOfTheTarget = allAttribute;
                this.SetStatus(Status.Walk);
            }
        }


    }



}
