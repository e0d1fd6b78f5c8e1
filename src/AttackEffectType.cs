/// <summary>
/// Four attack effect kinds, numbered implicitly 0 to 3 in declared order.
/// </summary>
public enum AttackEffectType
{
    Release,
    Phase,
    HasHit,
    HitTarget
}
