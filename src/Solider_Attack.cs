/*
 * Soldier attack state. After each AttackInterval of unpaused time it hits one target and removes
 * that target when the hit kills it. It goes Idle when no targets remain.
 */
using System.Collections.Generic;
using GameFrameWork;
using UnityEngine;

public class Solider_Attack : IStatusGame
{
	float Timenum;
	public void OnEnter(AllAttribute character)
	{
		Timenum = 0;
	}

	public void OnExit(AllAttribute character)
	{
		// Unregisters the timer keyed by the character's name when the state is left.
		GameTimer.Instance.UnRegister(character.name);
	}

	public void OnUpdate(AllAttribute character)
	{
		if (BaseMonoInstance<AllBuildMag>.Instance.Zanting)
		{
			return;
		}
		Timenum += Time.deltaTime;

		// Strictly greater, unlike the >= in Player_Attack.
		if (Timenum > character.AttackInterval)
		{
			Timenum = 0;
			if (character.allAttributes.Count > 0)
			{
				character.CurrentTarget = character.allAttributes[0];
				// Picks the first entry that is a creep, tower or hero, going by list order rather
				// than by kind. If none matches, allAttributes[0] is kept.
				foreach (var item in character.allAttributes)
				{
					if (item.screeps == IsCreeps.IsCreepTrue)
					{
						character.CurrentTarget = item;
						break;
					}
					else if(item.screeps ==  IsCreeps.Tower)//防御塔
					{
						character.CurrentTarget = item;
						break;
					}
					else if(item.screeps == IsCreeps.hero)//英雄
					{
						character.CurrentTarget = item;
						break;
					}
				}
				character.CurrentTarget.ByAttack(character, out Status statusType);
				if (statusType == Status.Death)
				{
					character.allAttributes.Remove(character.CurrentTarget);
					if (character.allAttributes.Count <= 0)
					{
						character.SetStatus(Status.Idle);
					}
				}
			}
		}
	}
}
