using GameFrameWork;
using UnityEngine;

public class Player_Attack : IStatusGame
{
    float TimeNUm;
    public void OnEnter(AllAttribute character)
    {
        TimeNUm = 0;
    }

    public void OnExit(AllAttribute character)
    {
        GameTimer.Instance.UnRegister(character.name);
    }

    public void OnUpdate(AllAttribute character)
    {
        if (BaseMonoInstance<AllBuildMag>.Instance.Zanting)
        {
            return;
        }
        TimeNUm += Time.deltaTime;
        if (TimeNUm >= character.AttackInterval)
        {
            TimeNUm = 0;
            if (character.allAttributes.Count > 0)
            {
                character.CurrentTarget = character.allAttributes[0];
                if (character.CurrentTarget.BloodNum > 0)
                {
                    character.CurrentTarget.ByAttack(character, out Status statusType);
                    if (statusType == Status.Death)
                    {
                        character.SHengji(character.CurrentTarget, false);
                        character.allAttributes.Remove(character.CurrentTarget);
                        if (character.allAttributes.Count <= 0)
                        {
                            character.SetStatus(Status.Idle);
                            return;
                        }
                    }
                }
                else
                {
                    character.SetStatus(Status.Idle);
                }
            }
        }
    }
}
