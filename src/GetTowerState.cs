/*
 * Condition that reports whether a tower is under attack by testing if the tower tree's
 * CollidedGameObject list has any entries.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("获取敌方目标防御塔是否在被攻击")]
[TaskCategory("AStartMovement/条件")]
public class GetTowerState : Conditional
{ 
    
    public SharedTransform sharedTransform;
    SharedTransformList sharedTransformList;
    public override void OnStart()
    {
        base.OnStart();
        // The shared variable is fetched once per start, but its Value is read on every update, so
        // entries added or removed later are still seen.
        sharedTransformList = (SharedTransformList)sharedTransform.Value.GetComponent<BehaviorTree>().GetVariable("CollidedGameObject");
    }
    public override TaskStatus OnUpdate()
    {
        if(sharedTransformList.Value.Count >0)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
