/// <summary>
/// Numeric codes for actor states, numbered without gaps from None at 0 to Climb at 18.
/// </summary>
public enum ActorStatus
{
    None = 0,
    Born = 1,
    Sleep = 2,
    Emotion = 3,
    Idle = 4,
    Standby = 5,
    Move = 6,
    Skill = 7,
    OnHit = 8,
    OnHitInAir = 9,
    KnockBack = 10,
    KnockUp = 11,
    KnockDown = 12,
    Defend = 13,
    Die = 14,
    Relive = 15,
    Weak = 16,
    Vertigo = 17,
    Climb = 18,
}
