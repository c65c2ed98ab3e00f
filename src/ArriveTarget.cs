/*
 * Behavior Designer action that steps a soldier through a chain of route targets. OnAwake fetches
 * the target for index 0 from AllBuildDataMag into ThisTarget, and each OnUpdate raises
 * IndexTarget and fetches the next one; units that are not soldiers just succeed.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("到达目的地")]
[TaskCategory("AStartMovement/条件")]
public class ArriveTarget : Action
{
    
    private bool ThisArrive;
    private int IndexTarget;
    public SharedCamp sharedCamp ;
    public SharedProfessional sharedProfessional ;
    public SharedIsCreeps sharedIsCreeps;
    public SharedTransform ThisTarget;
    public override void OnAwake()
    {
        base.OnAwake();
        if (sharedIsCreeps.Value==IsCreeps.soldiers)
        {
            ThisTarget.Value = BaseMonoInstance<AllBuildDataMag>.Instance.GetNextTarget(sharedCamp.Value, sharedProfessional.Value, IndexTarget);
        }

    }
    public override void OnStart()
    {
    }
    public override TaskStatus OnUpdate()
    {
        if(sharedIsCreeps.Value==IsCreeps.soldiers)
        {
            IndexTarget++;
            // IndexTarget is never reset here, so updates fetch indices 1 and 2, then the third
            // update and every later one fail.
            if (IndexTarget > 2)
            {
                return TaskStatus.Failure;
            }
            ThisTarget.Value = BaseMonoInstance<AllBuildDataMag>.Instance.GetNextTarget(sharedCamp.Value, sharedProfessional.Value, IndexTarget);
        }
      
        return TaskStatus.Success;
    }
}
