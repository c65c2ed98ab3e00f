/*
 * Condition that checks whether the lane of another unit has an outgoing soldier line. It reads
 * that unit's lane and camp from its behavior tree, maps them to one of six global transform
 * lists, and on success publishes the list's first entry.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskDescription("获取目标前方是否有兵线")]
[TaskCategory("AStartMovement/条件")]
public class DetermineTheFront : Conditional
{
    public SharedTransform professionalsharedTransform;
    public SharedTransform sharedTransform;
    SharedTransformList sharedTransformList;
    Professional professional;
    Camp camp;
    public override void OnStart()
    {
        // Lane and camp are read once per task start, so a change in the other unit's variables
        // while this task runs is not seen until it restarts.
        professional=(Professional) professionalsharedTransform.Value.GetComponent<BehaviorTree>().GetVariable("ThisProfessional").GetValue();
        camp=(Camp)professionalsharedTransform.Value.GetComponent<BehaviorTree>().GetVariable("ThisCamp").GetValue();
    }
    public override TaskStatus OnUpdate()
    {
       // Lane picks the list family and camp picks the prefix: Blue reads the B_ list and any
       // other camp the R_ list, e.g. a red TheMiddle unit reads R_Mid_LineOut.
       switch(professional)
        {
            case Professional.OnTheRoad:
                if(camp==Camp.Blue)
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("B_On_LineOut") as SharedTransformList;
                }
                else
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("R_On_LineOut") as SharedTransformList;
                }
                break;
            case Professional.UnderTheRoad:
                if (camp == Camp.Blue)
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("B_Down_LineOut") as SharedTransformList;
                }
                else
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("R_Down_LineOut") as SharedTransformList;
                }
                break;
            case Professional.TheMiddle:
                if (camp == Camp.Blue)
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("B_Mid_LineOut") as SharedTransformList;
                }
                else
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("R_Mid_LineOut") as SharedTransformList;
                }
                break;
            // Jungle and support roles have no lane list, so they fail before any list is touched.
            case Professional.AWild:
                return TaskStatus.Failure;
            case Professional.Auxiliary:
                return TaskStatus.Failure;
        }
        if(sharedTransformList.Value.Count>0)
        {
            // Index 0 is taken as the line's front entry. An empty list fails and leaves
            // sharedTransform unchanged.
            sharedTransform.Value = sharedTransformList.Value[0];
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
