/*
 * Idle state for neutral monsters. Every hook is empty, so the monster does nothing until it
 * changes state.
 */
using UnityEngine;

public class Creeps_idle : IStatusGame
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
