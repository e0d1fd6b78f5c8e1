/// <summary>
/// Sub command IDs of Game replies, read by MainLogic.GameCmdHandler: the GameSubID numbers.
/// AddJewel has no GameSubID and takes the next number, 5.
/// </summary>
public enum GameID
{
    Status = 0,
    Operate = 1,
    MonsterKilled = 2,
    NewLevel = 3,
    BoxReward = 4,
    AddJewel = 5,
}
