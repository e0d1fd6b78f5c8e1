/// <summary>
/// HeroInfo.state values that Page_Battle gives the commanders. Item_HeroSelect shows 0 as
/// available, a positive state as killed and a negative state as fled, so cengxingying (ready to
/// duel) is 0, yuanzhu is 1 and tuichang (left the field) is -1.
/// </summary>
public enum HeroState
{
    cengxingying = 0,
    yuanzhu = 1,
    tuichang = -1,
}
