/// <summary>
/// Sub command IDs of Sociality replies, read by MainLogic.SocialityCmdHandler: the
/// SocialitySubID numbers. ApplyFriend has no SocialitySubID and takes the next number, 7.
/// </summary>
public enum SocialityID
{
    Message = 0,
    FriendList = 1,
    AddFriend = 2,
    DeleteFriend = 3,
    Blacklist = 4,
    Gift = 5,
    Invite = 6,
    ApplyFriend = 7,
}
