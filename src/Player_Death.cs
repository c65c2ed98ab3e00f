/*
 * Death state for player characters. On entry it plays an effect, fades the sprite out and hands
 * out kill and assist credit. It then clears the character's target lists and asks AllBuildMag
 * whether the camp is wiped out. It waits on AllBuildMag's TimeNum clock until character.TimeNum
 * has elapsed, then restores the renderer and collider and moves to Spawn.
 */
using UnityEngine;
using DG.Tweening;
using GameFrameWork;

public class Player_Death : IStatusGame
{
    float TimeNum;
    public void OnEnter(AllAttribute character)
    {
        BaseMonoInstance<TheSpeciaEffectMag>.Instance.SetEffect(1, character.transform, false);
        (character.transform.GetComponent<SpriteRenderer>()).DOFade(0, 1).OnComplete(() =>
        {
            (character.transform.GetComponent<SpriteRenderer>()).enabled = false;
            (character.transform.GetComponent<Collider2D>()).enabled = false;
        });

        // Every hero in the target list gets SHengji: the one recorded as allAttributeKillMe with
        // false and all others with true.
        for (int i = 0; i < character.allAttributes.Count; i++)
        {
            if (character.allAttributes[i].screeps == IsCreeps.hero)
            {
                if (character.allAttributes[i] == character.allAttributeKillMe)
                {
                    character.allAttributeKillMe.SHengji(character, false);
                }
                else
                {
                    character.allAttributes[i].SHengji(character, true);
                }
            }
        }

        // The first injurer gets the kill and the second an assist; further injurers get nothing.
        // With no injurers, the first hero under the tower gets the kill, and with neither, nobody
        // does.
        if (character.injurerAllAttributes.Count > 1)
        {
            character.injurerAllAttributes[0].StrikeKillPeople(character);
            character.injurerAllAttributes[1].heroInformation.AuxiliaryNum++;
        }
        else if (character.injurerAllAttributes.Count == 1)
        {
            character.injurerAllAttributes[0].StrikeKillPeople(character);
        }
        else if (character.UnderTowerHero.Count > 0)
        {
            character.UnderTowerHero[0].StrikeKillPeople(character);
        }

        // Cleared only after credit is handed out, since the loops above read these lists.
        character.allAttributes.Clear();
        character.PawnLineUnderTheTower.Clear();
        character.injurerAllAttributes.Clear();

        BaseMonoInstance<AllBuildMag>.Instance.DetermineIfTheClusterIsExtinguished(character.thisCamp);
        // Death time on AllBuildMag's clock, from which OnUpdate measures the respawn delay.
        TimeNum = BaseMonoInstance<AllBuildMag>.Instance.TimeNum;

    }

    public void OnExit(AllAttribute character)
    {
        // Unregisters the timer named TheResurrection_ plus the character's name when the state is
        // left.
        GameTimer.Instance.UnRegister("TheResurrection_" + character.name);
    }

    public void OnUpdate(AllAttribute character)
    {

        if (BaseMonoInstance<AllBuildMag>.Instance.Zanting)
        {
            return;
        }
        Debug.Log(BaseMonoInstance<AllBuildMag>.Instance.TimeNum - TimeNum + "*****" + character.TimeNum);
        // Example: death at clock 40 with character.TimeNum 10 respawns once the clock reads 50 or
        // more. Renderer and collider are re-enabled because the fade callback disabled them.
        if (BaseMonoInstance<AllBuildMag>.Instance.TimeNum - TimeNum >= character.TimeNum)
        {
            (character.transform.GetComponent<SpriteRenderer>()).enabled = true;
            (character.transform.GetComponent<Collider2D>()).enabled = true;
            character.SetStatus(Status.Spawn);
        }
    }
}
