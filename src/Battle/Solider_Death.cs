/// <summary>
/// 小兵死亡: 离开兵线列表,回到对象池
/// </summary>
public class Solider_Death : IStatusGame
{
    /// <summary>
    /// Takes the soldier off its camp's list, clears its target and tower lists and resets the
    /// front-tower flag so a reused instance starts fresh, then reparents it under the pool and
    /// deactivates it.
    /// </summary>
    public void OnEnter(AllAttribute character)
    {
        // Any camp other than blueCamp, neutral included, goes to the red list.
        if (character.thisCamp == camp.blueCamp)
        {
            BaseMonoInstance<GameObjectPool>.Instance.ChangeBlueSoldiers(character, false);
        }
        else
        {
            BaseMonoInstance<GameObjectPool>.Instance.ChangeRedSoldiers(character, false);
        }
        character.allAttributes.Clear();
        character.PawnLineUnderTheTower.Clear();
        character.outOfTheTowerAtTheFront = OutOfTheTowerAtTheFront.noValue;
        BaseMonoInstance<GameObjectPool>.Instance.setParent(character.transform, character.thisCamp == camp.blueCamp);
        character.gameObject.SetActive(false);
    }

    public void OnExit(AllAttribute character)
    {

    }

    public void OnUpdate(AllAttribute character)
    {

    }
}
