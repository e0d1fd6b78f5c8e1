/// <summary>
/// Event IDs used by Panel_Strategy. They are UserAttribute keys: the army orders event TimeArmy 92,
/// and the daily recruit and training events TimeEmploye 117 and TimeTraining 118 that the local
/// server accepts for soldier employ and training.
/// </summary>
public enum EventID
{
    USER_ARMY = 92,
    USER_SOLDIER = 117,
    TRAIN_SOLDIER = 118,
}
