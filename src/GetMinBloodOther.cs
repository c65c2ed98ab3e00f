/*
 * Condition that stores GetOtherTeam's result for this camp, which is the target the task names as
 * the enemy's lowest-health tower, in sharedTransform and always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
[TaskDescription("获取敌方血量最低的塔")]
[TaskCategory("AStartMovement/条件")]
public class GetMinBloodOther : Conditional
{
    public SharedCamp sharedCamp;
    public SharedTransform sharedTransform;
    public override TaskStatus OnUpdate()
    {
        sharedTransform.Value = BaseMonoInstance<AllBuildDataMag>.Instance.GetOtherTeam(sharedCamp.Value);
        return TaskStatus.Success;
    }
}
