/*
 * Condition that finds the front of this unit's own lane line. It takes camp and lane from its own
 * shared variables, not from another unit's tree, chooses one of six global transform lists, and
 * publishes that list's first entry when the list is not empty.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("获取本线路出塔兵线")]
[TaskCategory("AStartMovement/条件")]
public class GetFrontLineThisRoad : Conditional
{
    public SharedCamp sharedCamp;
    public SharedProfessional sharedProfessional;
    public SharedTransform sharedTransform;
    private SharedTransformList sharedTransformList;
    public override TaskStatus OnUpdate()
    {
        // Blue selects the B_ list and any other camp the R_ list. For example, Red with
        // UnderTheRoad reads R_Down_LineOut.
        switch (sharedProfessional.Value)
        {
            case Professional.OnTheRoad:
                if (sharedCamp.Value == Camp.Blue)
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("B_On_LineOut") as SharedTransformList;
                }
                else
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("R_On_LineOut") as SharedTransformList;
                }
                break;
            case Professional.UnderTheRoad:
                if (sharedCamp.Value == Camp.Blue)
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("B_Down_LineOut") as SharedTransformList;
                }
                else
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("R_Down_LineOut") as SharedTransformList;
                }
                break;
            case Professional.TheMiddle:
                if (sharedCamp.Value == Camp.Blue)
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("B_Mid_LineOut") as SharedTransformList;
                }
                else
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("R_Mid_LineOut") as SharedTransformList;
                }
                break;
            // AWild and Auxiliary units follow no lane, so they fail at once and leave
            // sharedTransform untouched.
            case Professional.AWild:
                return TaskStatus.Failure;
            case Professional.Auxiliary:
                return TaskStatus.Failure;
        }
        // Entry 0 is used as the line's front. An empty list fails and keeps the earlier
        // sharedTransform value.
        if (sharedTransformList.Value.Count >0)
        {
            sharedTransform.Value = sharedTransformList.Value[0];
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
     
    }
}
