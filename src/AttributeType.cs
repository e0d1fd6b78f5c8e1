/// <summary>
/// Codes UILogic hands to PlayerData after a change. The two task members go to OtherUpdate, which
/// reads them as OtherNoticeType NormalTask 7 and RoyalMission 8. AttributeTypeWzxc goes to
/// TotalAddAttributeRecalculate, which other callers give a PropType; 9 is the first WZXC prop.
/// </summary>
public enum AttributeType
{
    AttributeTypeSuccessTask = 7,
    AttributeTypeSuccessMainTask = 8,
    AttributeTypeWzxc = 9,
}
