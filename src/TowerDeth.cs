/*
 * Action for a destroyed tower. It hides the tower's first child and disables its circle collider,
 * broadcasts TowerDestroyed with the tower's camp, and asks AllBuildDataMag to recompute front
 * towers.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.UI;

[TaskDescription("塔被击杀")]
[TaskCategory("AStartMovement/事件")]
public class TowerDeth : Action
{

    public override void OnStart()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        // With the collider disabled, the dead tower no longer takes part in 2D collisions.
        transform.GetComponent<CircleCollider2D>().enabled = false;
       
        Camp camp=(Camp)transform.GetComponent<BehaviorTree>().GetVariable("ThisCamp").GetValue();
        GameFrameWork.Messenger.Broadcast("TowerDestroyed", (camp)camp);
        // Called after the broadcast, so front tower lookups by lane conditions skip this tower
        // only from this point on.
        BaseMonoInstance<AllBuildDataMag>.Instance.setMyTeamFrontTower();
    }

    public override TaskStatus OnUpdate()
    {
        // Returns Running on every update, so the tree stays parked in this task.
        return TaskStatus.Running;
    }
}
