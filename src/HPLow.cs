/*
 * Condition that succeeds when BloodNum divided by BaseBloodNum is at or below warningBlood, so
 * warningBlood is a fraction: 30 of 100 gives 0.3 and passes a 0.3 limit.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
[TaskCategory("AStartMovement/条件")]
public class HPLow : Conditional
{
    public SharedFloat BaseBloodNum; 
    public SharedFloat BloodNum;
    public float warningBlood;
    public override TaskStatus OnUpdate()
    {
        if (BloodNum.Value / BaseBloodNum.Value <= warningBlood)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
