/*
 * Condition that succeeds only when GameTimeMag.TimeGet is strictly above TimeNode, so with
 * TimeNode 60 a time of exactly 60 still fails.
 */
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("判断游戏时间是否到达某个点")]
[TaskCategory("AStartMovement/条件")]
public class DetermineTheTime : Conditional
{
    public int TimeNode;
    public override TaskStatus OnUpdate()
    {
        if (BaseMonoInstance<GameTimeMag>.Instance.TimeGet > TimeNode)
        {
            return TaskStatus.Success;

        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
