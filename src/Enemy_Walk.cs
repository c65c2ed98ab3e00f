using UnityEngine;

/// <summary>
/// Walk has empty hooks. Entering it only changes the status type.
/// </summary>
public class Enemy_Walk : IStatusGame
{
    public void OnEnter(AllAttribute character)
    {

    }

    public void OnExit(AllAttribute character)
    {

    }

    public void OnUpdate(AllAttribute character)
    {

    }
}
