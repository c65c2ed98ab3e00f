/*
 * Death and respawn state for neutral monsters. OnEnter saves the current sprite and swaps in a
 * cooldown sprite. It sets a respawn delay by monster type and rewards the killer's side. It
 * clears all target lists and stamps the death time. OnUpdate polls game time and, once the delay
 * has passed, revives the monster through Creeps_Mag.InitBehaviour.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UI;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class Creeps_Death : IStatusGame
{
    public void OnEnter(AllAttribute character)
    {
        // InitBehaviour restores this sprite on respawn.
        character.OriginalPicture = character.GetComponent<SpriteRenderer>().sprite;
        // This call is not awaited, so OnEnter carries on and the sprite changes whenever the load
        // completes.
        GetSprite("Atlas/PublicSprites/lengque.png", character.GetComponent<SpriteRenderer>());
        if (character.professional_ == Professional.dragon)
        {
            character.TimeNum = 240;
            List<AllAttribute> allAttributesList = new List<AllAttribute>();
            // allAttributeKillMe must already be set by the killing blow, or this line throws. A
            // dragon kill moves OddsValue one step toward the killer's camp and levels up every
            // hero on that camp.
            if (character.allAttributeKillMe.thisCamp == camp.WoState)
            {
                allAttributesList = BaseMonoInstance<AllBuildMag>.Instance.OurTeamHero;
                BaseMonoInstance<AllBuildMag>.Instance.OddsValue = BaseMonoInstance<AllBuildMag>.Instance.OddsValue + 1;
            }
            else
            {
                allAttributesList = BaseMonoInstance<AllBuildMag>.Instance.OtherTeamHero;
                BaseMonoInstance<AllBuildMag>.Instance.OddsValue = BaseMonoInstance<AllBuildMag>.Instance.OddsValue - 1;
            }
            for (int i = 0; i < allAttributesList.Count; i++)
            {
                allAttributesList[i].SHengji(character);
            }
        }
        else if (character.professional_ == Professional.BigDragon)
        {
            character.TimeNum = 480;
            List<AllAttribute> allAttributesList = new List<AllAttribute>();

            if (character.allAttributeKillMe.thisCamp == camp.WoState)
            {
                allAttributesList = BaseMonoInstance<AllBuildMag>.Instance.OurTeamHero;
                // The big dragon counts three times a dragon in OddsValue, and it doubles the
                // respawn delay.
                BaseMonoInstance<AllBuildMag>.Instance.OddsValue = BaseMonoInstance<AllBuildMag>.Instance.OddsValue + 3;
            }
            else
            {
                allAttributesList = BaseMonoInstance<AllBuildMag>.Instance.OtherTeamHero;
                BaseMonoInstance<AllBuildMag>.Instance.OddsValue = BaseMonoInstance<AllBuildMag>.Instance.OddsValue - 3;
            }
            for (int i = 0; i < allAttributesList.Count; i++)
            {
                allAttributesList[i].SHengji(character);
            }

        }
        else
        {
            character.TimeNum = 150;
            // A plain creep grants its level-up only to the hero that killed it. A kill by any
            // other kind of unit grants nothing.
            if (character.allAttributeKillMe.screeps == IsCreeps.hero)
            {

                character.allAttributeKillMe.SHengji(character);
            }
        }
        // Targets and attackers are cleared so the revived monster starts without stale
        // references.
        character.allAttributes.Clear();
        character.PawnLineUnderTheTower.Clear();
        character.injurerAllAttributes.Clear();

        character.AlreadyTine = BaseMonoInstance<AllBuildMag>.Instance.TimeNum;
        if (BaseInstance<ActionPlan>.Instance.ToSpeedUp)
        {
            // In speed-up mode the delay shrinks tenfold, so 240 becomes 24.
            character.TimeNum = character.TimeNum / 10;
        }
    }

    public async Task<Sprite> GetSprite(string FillName, SpriteRenderer Img)
    {
        AsyncOperationHandle<Sprite> handle = await UIHelper.loadT<Sprite>(FillName);
        Img.sprite = handle.Result;
        return handle.Result;
    }

    public void OnExit(AllAttribute character)
    {
        GameTimer.Instance.UnRegister(character.gameObject.name);

    }

    public void OnUpdate(AllAttribute character)
    {
        if (BaseMonoInstance<AllBuildMag>.Instance.Zanting)
        {
            return;
        }
        // For example, a monster that died at time 100 with a delay of 150 respawns once TimeNum
        // reaches 250. Paused frames skip this check.
        if (BaseMonoInstance<AllBuildMag>.Instance.TimeNum - character.AlreadyTine >= character.TimeNum)
        {
            character.AlreadyTine = 0;
            // Only a Creeps_Mag can be revived here, because InitBehaviour is called through this
            // cast.
            Creeps_Mag creeps_Mag = character as Creeps_Mag;
            character.gameObject.SetActive(true);
            creeps_Mag.InitBehaviour();
        }
    }


}
