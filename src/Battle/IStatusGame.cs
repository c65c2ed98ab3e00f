/// <summary>单位状态机的状态</summary>
public interface IStatusGame
{
    /// <summary>
    /// Hooks receive the unit as AllAttribute; a state casts it where it needs a subtype, as
    /// Solider_Walk does.
    /// </summary>
    void OnEnter(AllAttribute character);
    void OnExit(AllAttribute character);
    void OnUpdate(AllAttribute character);
}
