/*
 * Idle state for enemy heroes. OnEnter stores the character and picks a plan from
 * ActionPlan.attackScenariosValue. Only the conservative plan does any work: it hands the
 * character to ActionPlan, using a separate routine for the jungle role. The balance and radical
 * plans are empty.
 */
using UnityEngine;

public class Enemy_Idle : IStatusGame
{
    /// <summary>
    /// This is set in OnEnter. The plan methods read it, so they must not run before OnEnter.
    /// </summary>
    AllAttribute allAttribute;
    public void OnEnter(AllAttribute character)
    {
        allAttribute = character;
        switch (BaseInstance<ActionPlan>.Instance.attackScenariosValue)
        {
            case AttackScenarios.conservative:
                this.GoToTheConservativePlan();
                break;
            case AttackScenarios.balance:
                this.EnterTheBalanceScheme();
                break;
            case AttackScenarios.radical:
                this.GoIntoARadicalProgram();
                break;
        }
    }



    public void OnExit(AllAttribute character)
    {

    }

    public void OnUpdate(AllAttribute character)
    {

    }
    /// <summary>
    /// 进入稳健方案
    /// </summary>
    public void GoToTheConservativePlan()
    {
        // The jungle role (AWild) gets its own conservative routine, and every other role shares
        // ToConservative.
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
    ///进入平衡方案
    /// </summary>
    public void EnterTheBalanceScheme()
    {

    }
    /// <summary>
    /// 进入激进方案
    /// </summary>
    public void GoIntoARadicalProgram()
    {


    }
}
