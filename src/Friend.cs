/// <summary>
/// Holds one friend's id, level, sex, names, icon URL, currency counts and a UITexture reference.
/// </summary>
public class Friend 
{
	private const string TAG = "Friend ";
	public int     userID;
	public int     lv;
	public int     sex;
	public string  nickName;
	public string  openId;
	public string  headIconUrl;
	public int     totalExpAq;
	public int     money;
	public int     fishCoin;

	public UITexture  uiTex_Head;

}
