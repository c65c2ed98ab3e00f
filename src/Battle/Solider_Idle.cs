/// <summary>
/// 小兵待机: 没有敌人时继续沿兵线前进
/// </summary>
public class Solider_Idle : IStatusGame
{
    /// <summary>
    /// Idle only hands over to Walk on entry and does nothing per frame.
    /// </summary>
    public void OnEnter(AllAttribute character)
    {
        character.SetStatus(Status.Walk);
    }

    public void OnExit(AllAttribute character)
    {

    }

    public void OnUpdate(AllAttribute character)
    {

    }
}
