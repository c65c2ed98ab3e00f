/*
 * Condition that picks the lowest-health enemy hero from AllBuildDataMag. It succeeds only if that
 * hero's own tree flags it as out in front of its tower.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
[TaskDescription("获取敌方血量最低的英雄")]
[TaskCategory("AStartMovement/条件")]

public class GetMinBloodenemy : Conditional
{
    public SharedCamp sharedCamp;
    public SharedTransform sharedTransform;
    private SharedTransform weakestEnemy;
    public override TaskStatus OnUpdate()
    {
       
        weakestEnemy = BaseMonoInstance<AllBuildDataMag>.Instance.GetOtherTeamMiBlood(sharedCamp.Value);
        // The flag is read from the enemy hero's behavior tree. sharedTransform is written only on
        // success, so a failure keeps the earlier target.
        SharedBool sharedBool = weakestEnemy.Value.GetComponent<BehaviorTree>().GetVariable("OutOfTheTowerAtTheFront") as SharedBool;
        if (sharedBool.Value)
        {
            sharedTransform.Value = weakestEnemy.Value;
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
