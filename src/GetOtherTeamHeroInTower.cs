/*
 * Condition that fetches the enemy hero on this lane from AllBuildDataMag. It succeeds when that
 * hero's OutOfTheTowerAtTheFront flag is set.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("获取敌方对线英雄是否在塔下")]
[TaskCategory("AStartMovement/条件")]
public class GetOtherTeamHeroInTower : Conditional
{

    public SharedCamp sharedCamp;
    public SharedProfessional sharedProfessional;
    public SharedTransform sharedTransform;
    public override void OnStart()
    {
        // Cleared at start. OnUpdate then overwrites it with the looked-up hero, which stays in
        // sharedTransform even when the check fails.
        sharedTransform.Value = null;
    }
    public override TaskStatus OnUpdate()
    {
        sharedTransform.Value = BaseMonoInstance<AllBuildDataMag>.Instance.AHeroToTheLine(sharedCamp.Value, sharedProfessional.Value);
        SharedBool _SharedBool = sharedTransform.Value.GetComponent<BehaviorTree>().GetVariable("OutOfTheTowerAtTheFront") as SharedBool;
        if (_SharedBool.Value)
        {           
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
