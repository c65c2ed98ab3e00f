/*
 * Respawn state that restores full opacity after Death's fade, moves the character to its parent's
 * origin, clears IsRunning, restores BloodNumAlready health, hides xuetiao and switches to Idle.
 */
using UnityEngine;
using DG.Tweening;

public class Player_Spawn : IStatusGame
{
	public void OnEnter(AllAttribute character)
	{
		(character.transform.GetComponent<SpriteRenderer>()).color = new Color(1f, 1f, 1f, 1);
        character.mTran.localPosition = Vector3.zero;
		character.IsRunning = false;
		character.SetStatus(Status.Idle);
		character.BloodNum = character.BloodNumAlready;
		character.xuetiao.SetActive(false);
	}

	public void OnExit(AllAttribute character)
	{

	}

	public void OnUpdate(AllAttribute character)
	{

	}
}
