/*
 * Attack state for neutral monsters. OnEnter registers a repeating GameTimer under the character's
 * name. Each tick, unless the game is paused, it strikes the first entry of allAttributes and
 * drops that entry once it reports death. The timer unregisters itself when no targets remain, and
 * OnExit unregisters it too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Creeps_Attack :IStatusGame
{
    public void OnEnter(AllAttribute character)
    {
        Status statusType = new Status();
        // AttackInterval is given in seconds, so 2 becomes 2000 timer units.
        GameTimer.Instance.Register(character.name, character.AttackInterval * 1000, 0, (param, inp2, ipn3) =>
        {
            if (BaseMonoInstance<AllBuildMag>.Instance.Zanting)
            {
                return;
            }
            if (character.allAttributes.Count > 0)
            {

                character.CurrentTarget = character.allAttributes[0];
                character.CurrentTarget.ByAttack(character,out statusType);
                if (statusType == Status.Death)
                {
                    // The first entry becomes the next target, so targets are attacked in list
                    // order.
                    character.allAttributes.Remove(character.CurrentTarget);
                    if (character.allAttributes.Count <=0)
                    {
                        GameTimer.Instance.UnRegister(character.name);
                    }
                }
            }
        }, false);
    }

    public void OnExit(AllAttribute character)
    {
        GameTimer.Instance.UnRegister(character.name);

    }

    public void OnUpdate(AllAttribute character)
    {
    }
}
