/*
 * Condition that asks AllBuildDataMag for this lane's high tower. It succeeds, publishing the
 * first unit in the tower's CollidedGameObject list, when that list is not empty.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("获取高地塔是否被攻击")]
[TaskCategory("AStartMovement/条件")]
public class IsByAttackHightTower : Conditional
{
    public SharedCamp TheCamp;
    public SharedProfessional TheProfessional;
    public SharedTransform sharedTransform;
    SharedTransformList sharedTransformList;
    public override void OnStart()
    {
       
        // The field still holds the list from the previous run, which is the tower tree's own
        // CollidedGameObject list. Clearing it empties the tower's record too. On the first start
        // the field is null and nothing is cleared.
        if (sharedTransformList!=null&&sharedTransformList.Value!=null)
        {
            sharedTransformList.Value.Clear();

        }
    }
    public override TaskStatus OnUpdate()
    {
        
        sharedTransformList = BaseMonoInstance<AllBuildDataMag>.Instance.GetHighTower(TheCamp.Value, TheProfessional.Value).GetVariable("CollidedGameObject") as SharedTransformList;
        if (sharedTransformList.Value.Count>0)
        {
            // Entry 0 is taken as the attacker to respond to.
            sharedTransform.Value = sharedTransformList.Value[0];
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
     
    }
}
