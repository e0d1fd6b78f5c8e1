/// <summary>
/// Task connectID values. Tasks with connectID 1001 lead to Panel_Gate, the battle screen, so a
/// finished battle counts toward them.
/// </summary>
public enum TaskCondition
{
    BattleAmount = 1001,
}
