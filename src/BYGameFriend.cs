/// <summary>
/// Adds VIP level, online time, a message and a category to the base friend record; in the nested
/// enum, Friend equals Type_Friend (1).
/// </summary>
public class BYGameFriend : Friend 
{
	private const string TAG="BYGameFriend ";
	public int         lv_vip;
	public long        time_OnlineTime;
    public string      message; 
	public BYGameFriendType friendType;
	public enum BYGameFriendType
	{
		Type_No       = -1,
		Type_Friend   = 1,
		Type_Blacklist= 2,
		Type_Apply    = 0,
		Type_Recommend= 3,
		Friend        = Type_Friend,  // channel friend data (FriendManage.CallBack_Sdk)
		NearbyPerson  = 4,            // nearby-person data
	}
}
