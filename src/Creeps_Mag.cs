/*
 * Controls a neutral monster. Start fills the state table with idle, death and attack states.
 * InitBehaviour reloads blood, attack and economy from AiTableConfg according to monster type,
 * restores the saved sprite and enters Idle. It runs again on each respawn. ByAttack ignores hits
 * on a dead monster and broadcasts a big event when the blue camp finishes off a dragon.
 */
using Pathfinding;
using UnityEngine;
/// <summary>
/// 野怪控制
/// </summary>
public class Creeps_Mag : AllAttribute
{

    public override void Awake()
    {
        base.Awake();


        if (professional_ == Professional.Creeps)
        {
            // This is a fallback for plain creeps until InitBehaviour reads the configured value.
            this.BloodNumAlready = this.BloodNum = 500;
        }
    }
    void Start()
    {
        mTran = this.transform;
        Init();
        // States are registered in Start. Any SetStatus call before Start would find no entry for
        // the requested state.
        StatusDic[Status.Idle] = new Creeps_idle();
        StatusDic[Status.Death] = new Creeps_Death();
        StatusDic[Status.Attack] = new Creeps_Attack();
    }
    public void Init()
    {
    }
    /// <summary>
    /// 初始化自己的行为
    /// </summary>
    public void InitBehaviour(bool IsStartBigin =false)
    {
        // The health bar is hidden on every initialisation, including a respawn.
        xuetiao.SetActive(false);
        this.heroInformation = new HeroInformation();
        switch (professional_)
        {
            case Professional.Creeps:
                this.BloodNumAlready = this.BloodNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(23);
                this.Economic = BaseInstance<AiTableConfg>.Instance.DataByIndex(17);
                break;
            case Professional.dragon:
                this.BloodNumAlready = this.BloodNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(14);
                this.AttackNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(15);
                this.Economic = BaseInstance<AiTableConfg>.Instance.DataByIndex(16);
                break;
            case Professional.BigDragon:
                this.BloodNumAlready = this.BloodNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(11);
                this.AttackNum = BaseInstance<AiTableConfg>.Instance.DataByIndex(12);
                this.Economic = BaseInstance<AiTableConfg>.Instance.DataByIndex(13);
                break;
        }
        //恢复本身的图
        if (OriginalPicture)
        {
            this.GetComponent<SpriteRenderer>().sprite = OriginalPicture;
        }
        gameObject.SetActive(true);
        SetStatus(Status.Idle);

    }
    /// <summary>
    /// 受到攻击
    /// </summary>
    /// <param name="allAttribute"></param>
    /// <param name="statusType"></param>
    public override void ByAttack(AllAttribute allAttribute, out Status statusType)
    {
        // A dead monster reports Death without taking damage, so attack timers remove it instead
        // of hitting it again.
        if (this.currentStatusType == Status.Death)
        {
            statusType = Status.Death;
            return;
        }
        base.ByAttack(allAttribute, out statusType);
        if (BloodNum <= 0)
        {
            if (professional_ == Professional.dragon)
            {
                // The kill message is broadcast only when the killer belongs to the WoState camp.
                if (allAttribute.thisCamp == camp.WoState)
                {

                    GameFrameWork.Messenger.Broadcast("BigEvent", "击杀小龙");
                }
            }
            else if (professional_ == Professional.BigDragon)
            {
                if (allAttribute.thisCamp == camp.WoState)
                {

                    GameFrameWork.Messenger.Broadcast("BigEvent", "击杀大龙");
                }
            }
        }

    }
}
