/*
 * Idle state for player characters that asks ActionPlan what to do on entry and then every 0.2 s
 * of unpaused time. The plan is chosen by camp, with attackScenariosValue for blue and
 * AttackScenariosEnemy otherwise. AWild characters are sent to the Wild variant of each plan.
 */
using UnityEngine;
using GameFrameWork;

public class Player_Idle : IStatusGame
{
	/// <summary>
	/// Set in OnEnter before the first SchemeSelection. The four plan methods read this field, not
	/// the parameter, so each character needs its own Player_Idle, as Player_Mag.Init creates.
	/// </summary>
	AllAttribute allAttribute;
	float TimeNum;
	public void OnEnter(AllAttribute character)
	{
		TimeNum = 0;
		allAttribute = character;
		SchemeSelection(character);
	}

	public void OnExit(AllAttribute character)
	{

	}

	public void OnUpdate(AllAttribute character)
	{
		if (BaseMonoInstance<AllBuildMag>.Instance.Zanting)
		{
			return;
		}
		TimeNum += Time.deltaTime;
		// Strictly greater than 0.2; the counter then restarts from zero instead of carrying the
		// excess.
		if (TimeNum > 0.2f)
		{
			SchemeSelection(character);
			TimeNum = 0;
		}
	}
	private void SchemeSelection(AllAttribute allAttribute)
	{
		if (allAttribute.thisCamp == camp.blueCamp)
		{
			// A scenario value outside the four cases does nothing this tick.
			switch (BaseInstance<ActionPlan>.Instance.attackScenariosValue)
			{
				case AttackScenarios.conservative:
					GoToTheConservativePlan();
					break;
				case AttackScenarios.balance:
					EnterTheBalanceScheme();
					break;
				case AttackScenarios.radical:
					GoIntoARadicalProgram();
					break;
				case AttackScenarios.PushTheTower:
					PushTheTowerPlan();
					break;
			}
		}
		else
		{
			switch (BaseInstance<ActionPlan>.Instance.AttackScenariosEnemy)
			{
				case AttackScenarios.conservative:
					GoToTheConservativePlan();
					break;
				case AttackScenarios.balance:
					EnterTheBalanceScheme();
					break;
				case AttackScenarios.radical:
					GoIntoARadicalProgram();
					break;
				case AttackScenarios.PushTheTower:
					PushTheTowerPlan();
					break;
			}
		}
	}

	/// <summary>
	/// 执行 保守的战术
	/// </summary>
	public void GoToTheConservativePlan()
	{
		if (allAttribute.professional_ != Professional.AWild)
		{
			BaseInstance<ActionPlan>.Instance.ToConservative(allAttribute);
		}
		else
		{
			BaseInstance<ActionPlan>.Instance.WildConservative(allAttribute);
		}
	}

	/// <summary>
	/// 执行 平衡的战术
	/// </summary>
	public void EnterTheBalanceScheme()
	{
		if (allAttribute.professional_ != Professional.AWild)
		{
			BaseInstance<ActionPlan>.Instance.EquilibriumSolution(allAttribute);
		}
		else
		{
			BaseInstance<ActionPlan>.Instance.WildEquilibriumSolution(allAttribute);
		}
	}



	/// <summary>
	/// 执行 激进的战术
	/// </summary>
	public void GoIntoARadicalProgram()
	{
		if (allAttribute.professional_ != Professional.AWild)
		{
			BaseInstance<ActionPlan>.Instance.RadicalSolution(allAttribute);
		}
		else
		{
			BaseInstance<ActionPlan>.Instance.WildRadicalSolution(allAttribute);
		}
	}
	/// <summary>
	/// 执行推塔战术
	/// </summary>
	public void PushTheTowerPlan()
	{
		if (allAttribute.professional_ != Professional.AWild)
		{
			BaseInstance<ActionPlan>.Instance.PushTheTowerPlan(allAttribute);
		}
		else
		{
			BaseInstance<ActionPlan>.Instance.WildPushTheTowerPlan(allAttribute);
		}
	}
}
