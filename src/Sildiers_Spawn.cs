/*
 * Soldier spawn state that places a blue soldier at the transform AllBuildMag finds as "F1" and a
 * red one at "F8", leaves other camps where they are, then switches to Idle.
 */
using UnityEngine;
public class Sildiers_Spawn : IStatusGame
{
	public void OnEnter(AllAttribute character)
	{
		switch (character.thisCamp)
		{
			case camp.blueCamp:
				character.mTran.position = BaseMonoInstance<AllBuildMag>.Instance.GetTransByName("F1").position;
				break;
			case camp.redCamp:
				character.mTran.position = BaseMonoInstance<AllBuildMag>.Instance.GetTransByName("F8").position;
				break;

		}
		character.SetStatus(Status.Idle);
	}

	public void OnExit(AllAttribute character)
	{

	}

	public void OnUpdate(AllAttribute character)
	{

	}
}
