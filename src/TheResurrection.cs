/*
 * Action for a jungle creature's death and respawn. OnStart hides its first child, records the
 * start time and pays each hero in sharedTransformList: 300 Economic to the first and 100 to each
 * later one. OnUpdate keeps running until TheResurrectionTime has passed, then shows the child
 * again and refills BloodNum.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GameFrameWork;
using UnityEngine;

[TaskDescription("野怪复活")]
[TaskCategory("AStartMovement/事件")]
public class TheResurrection : Action
{
    public SharedInt TheResurrectionTime;
    private float StartTimeTime;
    public SharedFloat BloodNum;
    public SharedTransformList sharedTransformList;
    public override void OnStart()
    {
        base.OnStart();
        transform.GetChild(0).gameObject.SetActive(false);
        // Elapsed time is measured from this stamp, so restarting the task restarts the wait.
        StartTimeTime = BaseMonoInstance<GameTimeMag>.Instance.TimeGet;
        bool Isfristone = true;
        for (int i = 0; i < sharedTransformList.Value.Count; i++)
        {
            BehaviorTree b = sharedTransformList.Value[i].GetComponent<BehaviorTree>();
         
            // Unlike the soldier death reward, there is no camp filter here: any hero in the list
            // is paid, whichever side it is on.
            if ((IsCreeps)b.GetVariable("ThisCreeps").GetValue() == IsCreeps.hero)
            {
                if (Isfristone)
                {
                    b.SetVariableValue("Economic", (int)b.GetVariable("Economic").GetValue()+300);
                    Panduanshengji(b);
                    // The event name is built from the hero's camp and lane, so listeners for that
                    // camp and lane receive the updated tree.
                    Messenger.Broadcast<BehaviorTree>("ChangeSouce_" + b.GetVariable("ThisCamp").GetValue() + "_" + (Professional)b.GetVariable("ThisProfessional").GetValue(), b);
                    Isfristone = false;
                }
                else
                {
                    b.SetVariableValue("Economic", (int)b.GetVariable("Economic").GetValue()+100);
                    Panduanshengji(b);
                    Messenger.Broadcast<BehaviorTree>("ChangeSouce_" + b.GetVariable("ThisCamp").GetValue() + "_" + (Professional)b.GetVariable("ThisProfessional").GetValue(), b);
                }
            }

        }
    }
    /// <summary>
    /// Same level-up rule as for soldier deaths. Below level 18 the Economic total is mapped to a
    /// level, and a higher level resets ThisLevel, AttackNum and BloodNum from table entries 2 and
    /// 3 scaled by TheCoefficientOf.
    /// </summary>
    private void Panduanshengji(BehaviorTree behaviorTree)
    {
        int thislevel = (int)behaviorTree.GetVariable("ThisLevel").GetValue();
        if (thislevel < 18)
        {
            BaseInstance<AiTableConfg>.Instance.nextNeed(thislevel + 1);
            int thisEconomic = (int)behaviorTree.GetVariable("Economic").GetValue();
            int getLevel = BaseInstance<AiTableConfg>.Instance.Economic_(thisEconomic);
            if (getLevel > thislevel)
            {
                behaviorTree.SetVariableValue("ThisLevel", getLevel);
                behaviorTree.SetVariableValue("AttackNum", BaseInstance<AiTableConfg>.Instance.DataByIndex(2) * (float)behaviorTree.GetVariable("TheCoefficientOf").GetValue());
                behaviorTree.SetVariableValue("BloodNum", BaseInstance<AiTableConfg>.Instance.DataByIndex(3) * (float)behaviorTree.GetVariable("TheCoefficientOf").GetValue());
            }
        }
        BaseMonoInstance<AllBuildDataMag>.Instance.SetMonery();
    }
    public override TaskStatus OnUpdate()
    {
        // Keeps running while elapsed time is below the limit. For example, a start of 120 with
        // TheResurrectionTime 30 finishes once TimeGet reaches 150.
        if ((BaseMonoInstance<GameTimeMag>.Instance.TimeGet- StartTimeTime) < TheResurrectionTime.Value)
        {            
            return TaskStatus.Running;
        }
        transform.GetChild(0).gameObject.SetActive(true);
        // Health is restored to a fixed 100, not to a stored base value.
        BloodNum.Value = 100;
        return TaskStatus.Success;
    }
    public override void OnReset()
    {
        base.OnReset();
    }
}
