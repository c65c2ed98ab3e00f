/*
 * Controls a tower unit. Awake registers the Idle, Attack and Death states, and InitBehaviour
 * resets the tower to full health and Idle. ByAttack filters hits: a dead tower, or one
 * AllBuildMag does not report as the current pushable tower, takes no damage and keeps its status.
 * When a hit lands on a tower not yet marked as attacked, it broadcasts TowerByAttack, and for
 * front-teeth towers and crystals also HighlandEmergency.
 */
using GameFrameWork;
using UnityEngine;

/// <summary>
/// 防御塔控制(外塔、门牙塔、水晶): 攻击来犯之敌,受攻击时通知己方,被摧毁时通知战场
/// </summary>
public class Tower_Mag : AllAttribute
{
    public override void Awake()
    {
        base.Awake();
        mTran = transform;
        StatusDic[Status.Idle] = new Creeps_idle();
        StatusDic[Status.Attack] = new Solider_Attack();
        StatusDic[Status.Death] = new Tower_Death();
    }

    /// <summary>
    /// 开局初始化: 满血(血量与攻击在场景中设置)
    /// </summary>
    public void InitBehaviour()
    {
        // A fresh HeroInformation is created on each initialisation, and health is restored from
        // BloodNumAlready.
        heroInformation = new HeroInformation();
        BloodNum = BloodNumAlready;
        // Clearing IsByAttacking lets the first hit after a reset count as a new attack and send
        // the alerts again.
        IsByAttacking = IsHaveHeroUnderTheTower.NoHave;
        GetComponent<Collider2D>().enabled = true;
        xuetiao.SetActive(false);
        SetStatus(Status.Idle);
    }

    /// <summary>
    /// 受到攻击: 只有当前可推的塔受伤害;开始受攻击时通知己方英雄(高地另发紧急调配)
    /// </summary>
    public override void ByAttack(AllAttribute allAttribute, out Status statusType)
    {
        // Returning the current status without calling the base method means filtered hits deal no
        // damage.
        if (currentStatusType == Status.Death || !BaseMonoInstance<AllBuildMag>.Instance.MeIsRecentTower(this))
        {
            statusType = currentStatusType;
            return;
        }
        // Captured before base.ByAttack runs, so it reflects the tower's state before this hit.
        bool isNewAttack = IsByAttacking != IsHaveHeroUnderTheTower.IsHave;
        base.ByAttack(allAttribute, out statusType);
        // No alert is sent when this hit leaves the tower in Death.
        if (isNewAttack && statusType != Status.Death)
        {
            Messenger.Broadcast<AllAttribute>("TowerByAttack", this);
            if (professional_ == Professional.TheFrontTeethTower || professional_ == Professional.Crystal)
            {
                Messenger.Broadcast<AllAttribute>("HighlandEmergency", this);
            }
        }
    }
}
