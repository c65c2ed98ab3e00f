/*
 * Condition that writes whatever GetMyTeamFrontTower returns for this camp and lane into
 * sharedTransform and then succeeds in every case.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
[TaskDescription("获取己方对线最前方的塔")]
[TaskCategory("AStartMovement/条件")]
public class FrontAndCenter : Conditional
{
    public SharedCamp sharedCamp;
    public SharedProfessional sharedProfessional;
    public SharedTransform sharedTransform;
    public override TaskStatus OnUpdate()
    {
        sharedTransform.Value= BaseMonoInstance<AllBuildDataMag>.Instance.GetMyTeamFrontTower(sharedCamp.Value,sharedProfessional.Value);
        return TaskStatus.Success;
    }
}
