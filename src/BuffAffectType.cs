/// <summary>
/// None is 0 and kinds run from 1 to 6. The summaries tie Interval, Counter and Stack to specific
/// buff types.
/// </summary>
public enum BuffAffectType
{
    None = 0,
    /// <summary>
    /// 瞬发类型-目前没用
    /// </summary>
    RightNow = 1,
    /// <summary>
    /// 计时类型-目前没用
    /// </summary>
    Timer = 2,
    /// <summary>
    /// 间隔类型-每X秒造成1次；HpRecover；AttackEffectGroup
    /// </summary>
    Interval = 3,
    /// <summary>
    /// 次数类型-0到X次； AttributeAdditionTimes; 计次触发
    /// </summary>
    Counter = 4,
    /// <summary>
    /// 叠加类型-0到X层； AttributeAddition；AttributeAdditionBaseOnBuffs 最终造成的汇总属性
    /// </summary>
    Stack = 5,
    /// <summary>
    /// 燃烧类型-第一次HP和MP减少；可叠加
    /// </summary>
    Burnning = 6
}
