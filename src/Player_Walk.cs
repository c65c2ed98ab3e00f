/*
 * Walk state that moves a character along an A* path to DisplacementOfTheTarget. OnEnter requests
 * one path from the character's Seeker, OnPathComplete stores it, and OnUpdate eases toward each
 * waypoint in turn. At the end of the path, a character flagged IsRunning calls BackHome once, and
 * any other character goes Idle.
 */
using GameFrameWork;
using Pathfinding;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 玩家行走状态
/// </summary>
public class Player_Walk : IStatusGame
{
    //目标位置
    private Vector3 TarGetPos;

    //路径
    private Path path;

    //节点数
    private int currentWayPoint;

    //是否到达目的地
    private bool ReachedEndOfPath;

    private Seeker seeker;
    private AllAttribute playerCharacter;
    public float NextWayPointDistance = 0.05f;
    DG.Tweening.Tween UpdatePathTween;
    bool isenterThsis = true;
    bool isRunning;//是否正在返回泉水

    public void OnEnter(AllAttribute character)
    {
        isRunning = false;
        path = null;
        ReachedEndOfPath = true;
        currentWayPoint = 0;

        playerCharacter = character;
        isenterThsis = true;
        seeker = playerCharacter.transform.GetComponent<Seeker>();
        UpdatePath();
    }

    /// <summary>
    /// 寻路
    /// </summary>
    private void UpdatePath()
    {
        // No request is made while a previous one is pending or when there is no target; the path
        // then stays null and OnUpdate does nothing.
        if (seeker.IsDone())
        {
            if (playerCharacter.DisplacementOfTheTarget)    
            {
                seeker.StartPath(playerCharacter.mTran.position, playerCharacter.DisplacementOfTheTarget.mTran.position, OnPathComplete);
            }
        }
    }
    public void OnExit(AllAttribute character)
    {
        UpdatePathTween.Kill();
    }

    public void OnUpdate(AllAttribute character)
    {
        if (BaseMonoInstance<AllBuildMag>.Instance.Zanting)
        {
            return;
        }
        if (path == null)
        {
            return;
        }
        if (ReachedEndOfPath)
        {
            return;
        }
        if (currentWayPoint >= path.vectorPath.Count)
        {
            ReachedEndOfPath = true;
            if(character.IsRunning)
            {
                // isRunning makes BackHome run only once per entry into this state.
                if (!isRunning)
                {
                    isRunning =  true;
                        character.BackHome();
                }
            }
            else
            {
                character.SetStatus(Status.Idle);
            }
            return;
        }
        ReachedEndOfPath = false;
        if (ReachedEndOfPath)
        {
            return;
        }
        // Lerp by speed*deltaTime moves a fraction of the remaining gap each frame. Speed 5 at
        // 0.02 s frames moves 10%, and a t of 1 or more lands straight on the waypoint.
        playerCharacter.transform.position = Vector3.Lerp(playerCharacter.mTran.position, path.vectorPath[currentWayPoint], playerCharacter.speed * Time.deltaTime);
        // A waypoint counts as reached within 0.05 units, measured in 2D.
        if (Vector2.Distance(playerCharacter.transform.position, path.vectorPath[currentWayPoint]) < NextWayPointDistance)
        {
            currentWayPoint++;
        }



    }


    private void OnPathComplete(Path p)
    {
        // A failed path is ignored, leaving the previous path or none.
        if (!p.error)
        {
            ReachedEndOfPath = false;
            path = p;
            currentWayPoint = 0;
        }
    }

}
