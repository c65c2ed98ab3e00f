using System.Collections.Generic;
using UnityEngine;

public class BehaviorLogicBase : PublicAttribute
{
    /// <summary>
    /// Every type passed to SetStatus needs an entry here first, or the Dictionary indexer throws
    /// KeyNotFoundException.
    /// </summary>
    protected Dictionary<StatusType, IStatus> StatusDic = new Dictionary<StatusType, IStatus>();
    /// <summary>
    /// 角色的移动速度
    /// </summary>
    public float speed= 1;
    /// <summary>
    /// 每次攻击的间隔
    /// </summary>
    public float AttackInterval = 2f;
    /// <summary>
    /// 追击的距离
    /// </summary>
    public float PursuitOfDistance = 1f;
    /// <summary>
    /// 自己transform
    /// </summary>
    public Transform mTran;
    /// <summary>
    /// 自己状态类
    /// </summary>
    public IStatus currentStatus;
    /// <summary>
    /// 自己的状态
    /// </summary>
    public StatusType currentStatusType;
    /// <summary>
    /// 锁定的位置
    /// </summary>
    public Transform TarGetPos;
/// <summary>
/// 自己的属性
/// </summary>
    public PublicAttribute publicAttributeThis;

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="type"></param>
    public void SetStatus(StatusType type)
    {
        //退出之前状态
        if (currentStatus != null && type != currentStatusType)
        {
            // OnExit runs only when switching to a different type, so re-setting the current state
            // never tears it down.
            currentStatus.OnExit(this);
        }
        //如果 type与当前状态 一致，则跳出方法
        if (type == currentStatusType && currentStatus != null)
        {
            // The null check lets the very first call enter even when type equals the default enum
            // value.
            return;
        }
        //记录状态
        currentStatusType = type;
        //修改当前行为状态类  
        currentStatus = StatusDic[type];
        //进入新状态
        currentStatus.OnEnter(this);
    }
    /// <summary>
    /// 标准帧更新
    /// </summary>
    private void Update()
    {
        // Stays null until the first SetStatus, so nothing runs before then.
        if (currentStatus != null)
        {
            //在状态机中反复调用Do当前逻辑
            currentStatus.OnUpdate(this);
        }
    }
    public ks.Core.LargeValue ThisRoleBloodNum;
    /// <summary>
    /// 当战斗结束 继续进行移动
    /// </summary>
    public void ContinueToMove()
    {
        // If already walking, the Walk state is not re-entered.
        this.SetStatus(StatusType.Walk);
    }
}
