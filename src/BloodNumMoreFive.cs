/*
 * Condition that asks AllBuildDataMag for this camp and lane's front tower and reads BloodNum from
 * that tower's own behavior tree.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
[TaskDescription("当前线路的最前方的塔是否大于50")]
[TaskCategory("AStartMovement/条件")]
public class BloodNumMoreFive : Conditional
{
    public SharedCamp sharedCamp;
    public SharedProfessional sharedProfessional;
    public SharedTransform sharedTransform;
    private Transform frontTower;

    public override TaskStatus OnUpdate()
    {
        frontTower = BaseMonoInstance<AllBuildDataMag>.Instance.GetMyTeamFrontTower(sharedCamp.Value,sharedProfessional.Value);
        SharedInt _SharedInt = frontTower.GetComponent<BehaviorTree>().GetVariable("BloodNum") as SharedInt;
        // Inclusive threshold: exactly 50 succeeds and publishes the tower. On failure
        // sharedTransform keeps whatever it held before.
        if (_SharedInt.Value >= 50)
        {
            sharedTransform.Value = frontTower;
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
