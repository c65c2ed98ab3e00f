/*
 * Handles a destroyed tower. It disables the tower's collider, clears its lists and broadcasts
 * TowerDestroyed with the tower's camp. When the tower is a Crystal, it also broadcasts
 * GameOverresults and then GameOverAi.
 */
using GameFrameWork;
using UnityEngine;

/// <summary>
/// 防御塔被摧毁: 通知塔数;水晶被摧毁则比赛结束
/// </summary>
public class Tower_Death : IStatusGame
{
    public void OnEnter(AllAttribute character)
    {
        character.GetComponent<Collider2D>().enabled = false;
        character.allAttributes.Clear();
        character.PawnLineUnderTheTower.Clear();
        // Listeners of TowerDestroyed must be Action<camp>, since Messenger throws on a mismatched
        // delegate type.
        Messenger.Broadcast<camp>("TowerDestroyed", character.thisCamp);
        if (character.professional_ == Professional.Crystal)
        {
            //对方水晶被摧毁即我方胜利
            Messenger.Broadcast("GameOverresults", character.thisCamp != camp.Player);
            Messenger.Broadcast("GameOverAi");
        }
    }

    public void OnExit(AllAttribute character)
    {

    }

    public void OnUpdate(AllAttribute character)
    {

    }
}
