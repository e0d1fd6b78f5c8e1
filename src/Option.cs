/// <summary>
/// Notice codes that Item_Button asks PlayerData.OtherNotice for. OtherUpdate stores notices under
/// OtherNoticeType, so each member has the code of the OtherNoticeType its panel shows: Prop is new equipment 5,
/// Collect and Rank are horse 3 and weapon 4 (as Item_System uses for the collection), and
/// FaceDaily and FaceTrack are normal task 7 and royal mission 8.
/// </summary>
public enum Option
{
    Mail = 1,
    Hero = 2,
    Collect = 3,
    Rank = 4,
    Prop = 5,
    Battle = 6,
    FaceDaily = 7,
    FaceTrack = 8,
}
