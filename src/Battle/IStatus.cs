/// <summary>行为树单位状态机的状态</summary>
public interface IStatus
{
    /// <summary>
    /// Each hook receives the owning unit as an argument instead of the state storing it.
    /// </summary>
    void OnEnter(BehaviorLogicBase character);
    void OnExit(BehaviorLogicBase character);
    void OnUpdate(BehaviorLogicBase character);
}
