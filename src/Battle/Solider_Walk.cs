/*
 * Moves a soldier along its lane. On entry it asks the soldier's seeker for a path from its
 * position to the next route point; each frame it steps toward the path's current waypoint at the
 * unit's speed. After the last waypoint it adds AddIndxOfRoute to indexOfRoute and re-enters to
 * request the next leg. The path and waypoint index live on this state object, not on the unit.
 */
using Pathfinding;
using UnityEngine;

/// <summary>
/// 小兵行走: 沿本路路线逐个路点前进
/// </summary>
public class Solider_Walk : IStatusGame
{
    private Path path;
    private int currentWayPoint;
    public float NextWayPointDistance = 0.05f;

    public void OnEnter(AllAttribute character)
    {
        Soldiers_Mag soldier = (Soldiers_Mag)character;
        // Clearing path first keeps OnUpdate idle until the asynchronous callback supplies a path;
        // if the path fails, path stays null and the soldier stands still.
        path = null;
        //路线: 上路0 中路1 下路2
        soldier.TargetPos = BaseMonoInstance<AllBuildMag>.Instance.GetBuildOfIndex((int)character.professional_ - 1, soldier.indexOfRoute);
        soldier.seeker.StartPath(character.mTran.position, soldier.TargetPos, p =>
        {
            if (!p.error)
            {
                // currentWayPoint is reset only when a new path arrives without error.
                path = p;
                currentWayPoint = 0;
            }
        });
    }

    public void OnExit(AllAttribute character)
    {

    }

    public void OnUpdate(AllAttribute character)
    {
        // While AllBuildMag.Instance.Zanting is true, or before any path has arrived, the soldier
        // does not move.
        if (BaseMonoInstance<AllBuildMag>.Instance.Zanting || path == null)
        {
            return;
        }
        if (currentWayPoint >= path.vectorPath.Count)
        {
            //到达路点,前往下一个
            ((Soldiers_Mag)character).indexOfRoute += ((Soldiers_Mag)character).AddIndxOfRoute;
            OnEnter(character);
            return;
        }
        character.mTran.position = Vector3.MoveTowards(character.mTran.position, path.vectorPath[currentWayPoint], character.speed * Time.deltaTime);
        // The distance is taken in Vector2, so the z gap is ignored; a waypoint counts as reached
        // within NextWayPointDistance (0.05).
        if (Vector2.Distance(character.mTran.position, path.vectorPath[currentWayPoint]) < NextWayPointDistance)
        {
            currentWayPoint++;
        }
    }
}
