/*
 * Action run when a soldier dies. It moves the soldier under its camp's pool parent in
 * SoldiersMag, then rewards each enemy hero in sharedTransformList: the first gets 300 Economic
 * and the rest get 100. Each rewarded hero is run through the level-up check and announced on a
 * camp-and-lane event, and the task finishes on its first update.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GameFrameWork;
using UnityEngine;


[TaskDescription("士兵死亡")]
[TaskCategory("AStartMovement/事件")]
public class SoldierDeath : Action
{
    public SharedCamp sharedCamp ;
    public SharedProfessional sharedProfessional ;

    public SharedTransformList sharedTransformList;

    public override void OnStart()
    {
        //放进对象池
        if (sharedCamp.Value==Camp.Blue)
        {
            // Blue soldiers go to one pool parent and every other camp to the enemy pool parent.
            transform.SetParent(BaseMonoInstance<SoldiersMag>.Instance.GetparentOfPool);
        }
        else
        {
            transform.SetParent(BaseMonoInstance<SoldiersMag>.Instance.GetEnemyparentOfPool);
        }
        //计数
        BaseMonoInstance<SoldiersMag>.Instance.HaseCanAttackSoldier(sharedCamp.Value,sharedProfessional.Value);
        // Only the first enemy hero found gets the larger share. For example, [ally hero, enemy
        // minion, enemy hero A, enemy hero B] gives A +300 and B +100.
        bool Isfristone = true;
        for (int i = 0; i < sharedTransformList.Value.Count; i++)
        {
            BehaviorTree b = sharedTransformList.Value[i].GetComponent<BehaviorTree>();
            // Units from the dying soldier's own camp are skipped entirely, whatever their type.
            if ((Camp)b.GetVariable("ThisCamp").GetValue() != sharedCamp.Value)
            {
                if ((IsCreeps)b.GetVariable("ThisCreeps").GetValue() == IsCreeps.hero)
                {
                    if (Isfristone)
                    {
                        b.SetVariableValue("Economic", (int)b.GetVariable("Economic").GetValue()+300);
                        Panduanshengji(b);
                        // The event name joins the hero's camp and lane, so only listeners for
                        // that exact camp and lane receive the updated tree.
                        Messenger.Broadcast<BehaviorTree>("ChangeSouce_"+ b.GetVariable("ThisCamp").GetValue()+"_"+ (Professional)b.GetVariable("ThisProfessional").GetValue(), b);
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
    }

    /// <summary>
    /// Levels a hero up from its Economic total. Below level 18, AiTableConfg.Economic_ maps the
    /// total to a level. If that level is higher, ThisLevel is set and AttackNum and BloodNum are
    /// rebuilt from table entries 2 and 3 times TheCoefficientOf. A jump of several levels is
    /// applied in one step.
    /// </summary>
    private void Panduanshengji(BehaviorTree behaviorTree)
    {
        int thislevel= (int)behaviorTree.GetVariable("ThisLevel").GetValue();
        if (thislevel<18)
        {
            BaseInstance<AiTableConfg>.Instance.nextNeed(thislevel+1);
            int thisEconomic = (int)behaviorTree.GetVariable("Economic").GetValue();
            int getLevel= BaseInstance<AiTableConfg>.Instance.Economic_(thisEconomic);
            if (getLevel>thislevel)
            {
                behaviorTree.SetVariableValue("ThisLevel",getLevel);
                behaviorTree.SetVariableValue("AttackNum", BaseInstance<AiTableConfg>.Instance.DataByIndex(2)*(float)behaviorTree.GetVariable("TheCoefficientOf").GetValue());
                behaviorTree.SetVariableValue("BloodNum", BaseInstance<AiTableConfg>.Instance.DataByIndex(3) * (float)behaviorTree.GetVariable("TheCoefficientOf").GetValue());
            }
               }
        // Runs even for heroes already at level 18.
        BaseMonoInstance<AllBuildDataMag>.Instance.SetMonery();
    }

    /// <summary>
    /// All the work happens in OnStart, so the task completes on its first tick.
    /// </summary>
    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
