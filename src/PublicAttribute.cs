using UnityEngine;
/// <summary>
/// 公共属性挂到Roles
/// </summary>
[System.Serializable]
public class PublicAttribute : MonoBehaviour
{
    /// <summary>
    /// 阵营
    /// </summary>
    public camp thisCamp;
    /// <summary>
    /// 对应兵类型  小兵英雄 野怪类型
    /// </summary>
    public IScreeps screeps;
    /// <summary>
    /// 血量
    /// </summary>
    public ks.Core.LargeValue BloodNum;
    /// <summary>
    /// 攻击力
    /// </summary>
    public ks.Core.LargeValue AttackNum;
    /// <summary>
    /// 防御塔攻击判断
    /// </summary>
    public WhetherUnderTheTower whetherUnderTheTower;
    /// <summary>
    /// 击杀获得的经济值
    /// </summary>
    public int Economic;
    /// <summary>
    /// 受到攻击
    /// </summary>
    /// <param name="publicAttribute"></param>
    /// <param name="statusType"></param>
    public virtual void ByAttack(PublicAttribute publicAttribute, out StatusType statusType)
    {
        // The base reports Idle and applies no damage. Subclasses override this.
        statusType = StatusType.Idle;

    }

}

/// <summary>
/// 公共属性挂在节点上
/// </summary>
[System.Serializable]
public class SharedPublicAttribute : BehaviorDesigner.Runtime.SharedVariable<PublicAttribute>
{
    /// <summary>
    /// Lets a component be assigned directly to a Behavior Designer shared variable, wrapping it in
    /// a new instance.
    /// </summary>
    public static implicit operator SharedPublicAttribute(PublicAttribute value) { return new SharedPublicAttribute { Value = value }; }
}
