/*
 * Condition that stores AllBuildDataMag.GetAwild's result for this camp in sharedTransform and
 * succeeds without checking that anything was found.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
[TaskDescription("获取可攻击野怪")]
[TaskCategory("AStartMovement/条件")]
public class GetAwideTarger : Conditional

{
    public SharedCamp sharedCamp;
    public SharedTransform sharedTransform;
    public override TaskStatus OnUpdate()
    {
        sharedTransform.Value =BaseMonoInstance<AllBuildDataMag>.Instance.GetAwild(sharedCamp.Value);
        return TaskStatus.Success;
    }
}
