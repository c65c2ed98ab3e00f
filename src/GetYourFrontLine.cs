/*
 * Condition that finds the first outgoing friendly soldier line across all lanes. It walks six
 * global lists in a fixed order, top, bottom, then middle, with Blue and Red alternating. The
 * first list that belongs to this camp and is not empty provides its entry 0.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskDescription("获取我方出塔的兵线")]
[TaskCategory("AStartMovement/条件")]
public class GetYourFrontLine : Conditional
{
    public SharedCamp sharedCamp;
    SharedTransformList sharedTransformList;
    public SharedTransform sharedTransform;
    public override TaskStatus OnUpdate()
    {
        sharedTransformList = GlobalVariables.Instance.GetVariable("B_On_LineOut") as SharedTransformList;
        // Each branch needs both a camp match and a non-empty list. For example, a Blue unit with
        // B_On_LineOut empty and B_Down_LineOut holding two soldiers gets B_Down_LineOut[0].
        if (sharedCamp.Value == Camp.Blue && sharedTransformList.Value.Count > 0)
        {
            sharedTransform.Value =sharedTransformList.Value[0];
            return TaskStatus.Success;
        }
        else
        {
            // The Red lists are fetched even for Blue units, but the camp test makes them
            // irrelevant to Blue.
            sharedTransformList = GlobalVariables.Instance.GetVariable("R_On_LineOut") as SharedTransformList;
            if (sharedCamp.Value == Camp.Red && sharedTransformList.Value.Count >0)
            {
                sharedTransform.Value = sharedTransformList.Value[0];
                return TaskStatus.Success;
            }
            else
            {
                sharedTransformList = GlobalVariables.Instance.GetVariable("B_Down_LineOut") as SharedTransformList;
                if (sharedCamp.Value == Camp.Blue && sharedTransformList.Value.Count > 0)
                {
                    sharedTransform.Value = sharedTransformList.Value[0];
                    return TaskStatus.Success;
                }
                else
                {
                    sharedTransformList = GlobalVariables.Instance.GetVariable("R_Down_LineOut") as SharedTransformList;
                    if (sharedCamp.Value == Camp.Red && sharedTransformList.Value.Count > 0)
                    {
                        sharedTransform.Value = sharedTransformList.Value[0];
                        return TaskStatus.Success;
                    }
                    else
                    {
                        // The middle lane is checked last, so a top or bottom line takes priority
                        // over it.
                        sharedTransformList = GlobalVariables.Instance.GetVariable("B_Mid_LineOut") as SharedTransformList;
                        if (sharedCamp.Value == Camp.Blue && sharedTransformList.Value.Count > 0)
                        {
                            sharedTransform.Value = sharedTransformList.Value[0];
                            return TaskStatus.Success;
                        }
                        else
                        {
                            sharedTransformList = GlobalVariables.Instance.GetVariable("R_Mid_LineOut") as SharedTransformList;
                            if (sharedCamp.Value == Camp.Red && sharedTransformList.Value.Count > 0)
                            {
                                sharedTransform.Value = sharedTransformList.Value[0];
                                return TaskStatus.Success;
                            }
                        }
                    }

                }
            }
        }
        // Reached when all six checks fail. A camp that is neither Blue nor Red always ends here.
        return TaskStatus.Failure;
    }
}
