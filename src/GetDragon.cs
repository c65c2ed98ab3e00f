/*
 * Condition that copies AllBuildDataMag.GetDragon's transform into sharedTransform and succeeds
 * whatever the lookup returns.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
[TaskDescription("获取龙位置")]
[TaskCategory("AStartMovement/条件")]
public class GetDragon : Conditional
{
    public SharedTransform sharedTransform;
    public override TaskStatus OnUpdate()
    {
        sharedTransform.Value = BaseMonoInstance<AllBuildDataMag>.Instance.GetDragon();
        return TaskStatus.Success;
    }
}
