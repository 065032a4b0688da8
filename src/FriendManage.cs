/*
 * Keeps the signed-in player's friend data in static lists and caches parts of it in per-user
 * files under GameSet.resFullPath. Rank data is keyed by m_iUserId and expires after 8 hours. LINE
 * friend ids are keyed by g_openId, expire after 24 hours, and otherwise come from an asynchronous
 * LineSdk request whose callback fills the list and rewrites the file. Channel SDK results come in
 * through CallBack_Sdk as comma-separated records and are parsed into the friend or nearby-person
 * list. Clear resets the in-memory state and leaves every file in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using PokerCommon.Util;
using Happy_BuYu.GlobalVO;

/// <summary>
/// 好友
/// </summary>
public class FriendManage
{
    /// <summary>
    /// Prefix put in front of this class's log messages so they can be told apart.
    /// </summary>
    private const string TAG = "FriendManage ";


    /// <summary>
    /// Subfolder of resFullPath that DownloadFriendHead builds avatar cache paths under, each named
    /// "&lt;fileName&gt;.bydr".
    /// </summary>
    private const string dirName_FriendHead = "FriendHead";
    /// <summary>
    /// LINE好友列表
    /// </summary>
    public static List<string> friendArr_LineGameFriend = new List<string>();
    /// <summary>
    /// 渠道好友
    /// </summary>
    public static List<BYGameFriend> friendArr_ChannelGameFriend = new List<BYGameFriend>();
    /// <summary>
    /// 附近的人
    /// </summary>
    public static List<BYGameFriend> arr_NearbyPerson = new List<BYGameFriend>();
    /// <summary>
    /// 好友
    /// </summary>
    public static List<BYGameFriend> friendArr_BYGameFriend = new List<BYGameFriend>();
    /// <summary>
    /// 黑名单
    /// </summary>
    public static List<BYGameFriend> friendArr_BlackFriend = new List<BYGameFriend>();
    /// <summary>
    /// 申请
    /// </summary>
    public static List<BYGameFriend> friendArr_ApplyFriend = new List<BYGameFriend>();
    /// <summary>
    /// 排行榜好友列表
    /// </summary>
    public static List<Friend> minerRank_FriendArr = new List<Friend>();

    /// <summary>
    ///  FB SDK是否返回
    /// </summary>
    public static bool isCallBack = false;
    //facebook  添加字段
    //====================================
    public static string inviteInfo;   //是否发送过邀请
    //====================================

    private static string time_SaveChannelFriendInfo;
    /// <summary>
    /// Pipe-joined channel records from the last saved Friend-type CallBack_Sdk.
    /// SaveChannelFriendInfo writes it with the time string as a two-element JSON array.
    /// </summary>
    private static string info_SaveChannelFriendInfo;
    /// <summary>
    /// DownloadFriendHead passes this to DownloadPicture as its channel-head flag; Clear sets it
    /// back to false.
    /// </summary>
    private static bool isGetInfoFromChannel;


    #region 好友排行
    /// <summary>
    /// Reads the rank cache that SaveFriendRank writes for this user id and parses it as a JSON
    /// array. The first element's "time" field, in the same milliseconds as GetTime_Local, decides
    /// whether the data is still fresh. Returns an empty list for a missing file, empty text, stale
    /// data or any exception, including an empty array, which throws at index 0 and is caught
    /// below.
    /// </summary>
    public static List<JSONObject> LoadFriendRank()
    {
        CPrint.printString("FriendManage LoadFriendRank 加载好友排行");
        List<JSONObject> arrJsonObject = new List<JSONObject>();
        try
        {
            string savePath = GameSet.resFullPath + "FriendRank_" + BY_GlobalData.m_iUserId;
            CPrint.printString("FriendManage LoadFriendRank Path:" + savePath);
            if (File.Exists(savePath))
            {
                string strJson = File.ReadAllText(savePath);
                CPrint.printString("FriendManage LoadFriendRank JsonDate:" + strJson);
                if (!string.IsNullOrEmpty(strJson))
                {
                    arrJsonObject = JSON.MakeJSONArray(strJson);

                    CPrint.printString("FriendManage LoadFriendRank Count:" + arrJsonObject.Count);
                    CPrint.printString("FriendManage LoadFriendRank save_time:" + arrJsonObject[0].optLong("time"));
                    CPrint.printString("FriendManage LoadFriendRank local_time:" + Sdk.Tools.GetTime_Local());
                    // The window is 8*3600*1000 = 28,800,000 ms. Example: data saved at T and read
                    // at T+9h gives T < (T+9h)-8h, so it is discarded. Only element 0 is checked
                    // for age.
                    if (arrJsonObject[0].optLong("time") < Sdk.Tools.GetTime_Local() - 8 * 3600 * 1000)//8小时有效时间
                    {
                        CPrint.printString(TAG + arrJsonObject[0].optLong("time") + "," + (Sdk.Tools.GetTime_Local() - 8 * 3600 * 1000));
                        // The stale data is replaced with a new empty list so the single return
                        // below hands back nothing.
                        arrJsonObject = new List<JSONObject>();
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            CPrint.printError("FriendManage LoadFriendRank:" + e.Message);
        }
        return arrJsonObject;
    }


    /// <summary>
    /// 存储排行榜信息
    /// </summary>
    /// <param name="str_Json"></param>
    public static void SaveFriendRank(string str_Json)
    {
        // The string is written unchanged. LoadFriendRank expects a JSON array whose first element
        // holds a millisecond "time" field, so callers must pass that shape or later loads fail.
        string saveFile = GameSet.resFullPath + "FriendRank_" + BY_GlobalData.m_iUserId;
        CPrint.printString("FriendManage SaveFriendRank Path:" + saveFile);
        CPrint.printString("FriendManage LoadFriendRank JsonDate:" + str_Json);
        Sdk.Tools.writeFileFromString(str_Json, saveFile);
    }
    #endregion




    #region LINE游戏好友信息
    /// <summary>
    /// Returns at once if the list already has entries, so it fills at most once until Clear runs.
    /// It next tries the openId-keyed cache if that is under 24 hours old. If the list is still
    /// empty it asks LineSdk, and OnFriendResult fills the list later.
    /// </summary>
    public static void LoadLineGameFriends()
    {
        CPrint.printString("FriendManage 加载游戏好友信息");
        try
        {
            CPrint.printString("FriendManage friendArr_LineGameFriend.Count:" + friendArr_LineGameFriend.Count);
            if (friendArr_LineGameFriend.Count > 0)
            {
                return;
            }
            string filePath = GameSet.resFullPath + "LineGameFriend_" + BY_GlobalData.g_openId;
            CPrint.printString("FriendManage savePath:" + filePath);
            if (File.Exists(filePath))
            {
                string str_JsonSave = File.ReadAllText(filePath);
                CPrint.printString("FriendManage str_JsonSave:" + str_JsonSave);
                if (!string.IsNullOrEmpty(str_JsonSave))
                {
                    JSONObject json = JSON.Load(str_JsonSave);
                    CPrint.printString("FriendManage save_time:" + json.optLong("time"));
                    CPrint.printString("FriendManage local_time:" + Sdk.Tools.GetTime_Local());
                    // The window is 24*3600*1000 = 86,400,000 ms. Unlike LoadFriendRank, data
                    // counts as fresh when the saved time is greater than now minus the window.
                    if (json.optLong("time") > Sdk.Tools.GetTime_Local() - 24 * 3600 * 1000)//24小时有效时间
                    {
                        CPrint.printString("FriendManage friends:" + json.optString("friends"));
                        // The "friends" value is the comma-joined id string built by
                        // OnFriendResult. Its first id is the player's own openId, so a list
                        // loaded from file includes the player, while one filled by the live
                        // callback does not.
                        string[] arr_friends = Sdk.Tools.str2StrArr(json.optString("friends"), true);
                        if (arr_friends != null && arr_friends.Length > 0)
                        {
                            for (int i = 0; i < arr_friends.Length; i++)
                            {
                                friendArr_LineGameFriend.Add(arr_friends[i]);
                            }
                        }
                    }
                }
            }
            // Reached with an empty list when the file is missing, stale, empty or holds no ids.
            if (friendArr_LineGameFriend.Count == 0)
            {
                LineSdk.GetGameFriends(OnFriendResult);
            }
        }
        catch (System.Exception e)
        {
            CPrint.printException(e);
        }
    }
    /// <summary>
    /// 获取游戏好友信息结果
    /// </summary>
    /// <param name="success"></param>
    /// <param name="failMsg"></param>
    /// <param name="lisUserProfile"></param>
    private static void OnFriendResult(bool success, string failMsg, List<LGCoreLite.UserProfile> lisUserProfile)
    {
        CPrint.printString("FriendManage 获取游戏好友信息结果 success=" + success + ",failMsg=" + failMsg);
        if (success)
        {
            string filePath = GameSet.resFullPath + "LineGameFriend_" + BY_GlobalData.g_openId;
            CPrint.printString("FriendManage savePath:" + filePath);
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("{");
            builder.Append("\"time\":" + Sdk.Tools.GetTime_Local() + ",");
            builder.Append("\"friends\":\"");
            builder.Append(BY_GlobalData.g_openId);
            for (int i = 0; i < lisUserProfile.Count; i++)
            {
                builder.Append(",");
                builder.Append(lisUserProfile[i].getUserId());

                friendArr_LineGameFriend.Add(lisUserProfile[i].getUserId());
            }
            builder.Append("\"}");
            CPrint.printString("FriendManage friends:" + builder.ToString());
            Sdk.Tools.writeFileFromString(builder.ToString(), filePath);
        }
    }
    #endregion

    #region 渠道好友信息
    public static void GetChannelFriend()
    {
    }
    /// <summary>
    /// 渠道返回
    /// </summary>
    /// <param name="result"></param>
    /// <param name="infoArr"></param>
    /// <param name="isSave"></param>
    public static void CallBack_Sdk(int result, string[] infoArr, bool isSave = true, int dataType = (int)BYGameFriend.BYGameFriendType.Friend)
    {
        // Handles both result types in one method. Only Friend-type results are saved to disk, and
        // each accepted call replaces the matching list instead of adding to it.
        CPrint.printWarning(TAG + "CallBack_Sdk() 渠道好友信息,result=" + result + ",isSave=" + isSave + ",dataType=" + dataType);
        // Set before the result check, so anything waiting on isCallBack learns that the SDK
        // answered even when the call failed.
        if (dataType == (int)BYGameFriend.BYGameFriendType.NearbyPerson)
        {
            isCallBack = true;
        }
        // A non-zero result or a null array returns early, leaving both lists and the saved file
        // unchanged.
        if (result != 0 || infoArr == null)
        {
            return;
        }
        // Records are joined with "|", so {"a","b"} becomes "a|b", and stored with the current
        // time.
        if (isSave && dataType == (int)BYGameFriend.BYGameFriendType.Friend)//存储到本地
        {
            time_SaveChannelFriendInfo = Sdk.Tools.GetTime_Local().ToString();
            info_SaveChannelFriendInfo = string.Empty;
            for (int i = 0; i < infoArr.Length; i++)
            {
                info_SaveChannelFriendInfo += infoArr[i];
                if (i != infoArr.Length - 1)
                {
                    info_SaveChannelFriendInfo += "|";
                }
            }
            SaveChannelFriendInfo();
        }
        // The target list is emptied before refilling. A dataType other than Friend or
        // NearbyPerson clears nothing and adds nothing in the loop below.
        if (dataType == (int)BYGameFriend.BYGameFriendType.Friend)//好友
        {
            if (friendArr_ChannelGameFriend == null)
            {
                friendArr_ChannelGameFriend = new List<BYGameFriend>();
            }
            else
            {
                friendArr_ChannelGameFriend.Clear();
            }
        }
        else if (dataType == (int)BYGameFriend.BYGameFriendType.NearbyPerson)//附近的人
        {
            if (arr_NearbyPerson == null)
            {
                arr_NearbyPerson = new List<BYGameFriend>();
            }
            else
            {
                arr_NearbyPerson.Clear();
            }
        }
        for (int i = 0; i < infoArr.Length; i++)
        {
            string str = infoArr[i];
            // Each record is expected as sex,nickname,openId,headUrl. Records with fewer than four
            // fields are skipped, and fields past the fourth are ignored.
            string[] arrInfo = str.Split(',');
            if (arrInfo.Length < 4)
            {
                continue;
            }
            BYGameFriend userProfile = new BYGameFriend();
            // "男" maps to 0 and any other value maps to 1.
            userProfile.sex = arrInfo[0].Equals("男") ? 0 : 1;
            userProfile.nickName = arrInfo[1];
            userProfile.openId = arrInfo[2];
            // A Friend record with no openId gets the player's own openId.
            if (string.IsNullOrEmpty(userProfile.openId) && dataType == (int)BYGameFriend.BYGameFriendType.Friend)
            {
                userProfile.openId = BY_GlobalData.g_openId;
            }
            userProfile.headIconUrl = arrInfo[3];
            if (dataType == (int)BYGameFriend.BYGameFriendType.Friend)//好友
            {
                friendArr_ChannelGameFriend.Add(userProfile);
            }
            else if (dataType == (int)BYGameFriend.BYGameFriendType.NearbyPerson)//附近的人
            {
                arr_NearbyPerson.Add(userProfile);
            }
        }

    }
    /// <summary>
    /// Writes ["&lt;time&gt;","&lt;a|b&gt;"] to a file keyed by openId, using the two fields
    /// CallBack_Sdk just set.
    /// </summary>
    private static void SaveChannelFriendInfo()
    {
        List<object> arr = JSON.MakeArray();
        arr.Add(time_SaveChannelFriendInfo);
        arr.Add(info_SaveChannelFriendInfo);
        string str_json = JSON.ToJson(arr);
        if (CPrint.isPrint)
        {
            CPrint.printString(TAG + "存储渠道好友信息=" + str_json);
        }
        string filePath = GameSet.resFullPath + "ChannelFriendInfo_" + BY_GlobalData.g_openId;
        Sdk.Tools.writeFileFromString(str_json, filePath);
    }
    /// <summary>
    /// Restores the two channel fields from the file SaveChannelFriendInfo wrote. A missing file,
    /// empty content or a parse or cast error leaves the fields as they were, and errors are only
    /// logged.
    /// </summary>
    private static void LoadChannelFriendInfo()
    {
        string filePath = GameSet.resFullPath + "ChannelFriendInfo_" + BY_GlobalData.g_openId;
        if (!File.Exists(filePath))
        {
            if (CPrint.isPrint)
            {
                CPrint.printWarning(TAG + "1读取渠道好友信息失败,没有此文件");
            }
            return;
        }

        try
        {
            string str_json = File.ReadAllText(filePath);
            if (!string.IsNullOrEmpty(str_json))
            {
                JSONObject json = JSON.Load(str_json);
                time_SaveChannelFriendInfo = (string)json[0];
                info_SaveChannelFriendInfo = (string)json[1];
            }
            else
            {
                if (CPrint.isPrint)
                {
                    CPrint.printWarning(TAG + "2读取渠道好友信息失败,数据为空");
                }
            }
        }
        catch (System.Exception e)
        {
            if (CPrint.isPrint)
            {
                CPrint.printException(e);
            }
        }
    }
    #endregion


    #region 下载头像
    /// <summary>
    /// 下载好友头像
    /// </summary>
    /// <param name="url"></param>
    /// <param name="fileName"></param>
    /// <param name="uiTex"></param>
    /// <param name="callBack"></param>
    /// <param name="isCache"></param>
    public static void DownloadFriendHead(string url, string fileName, UITexture uiTex, Callback <string, byte[]>  callBack=null, bool isCache = true)
    {
        // The placeholder is set first, so the texture shows the default head on every early
        // return and while a download is pending.
        uiTex.mainTexture = (Texture)AssetUtil.GetAsset(AssetUtilConstant.COMMON, "Common/texture/by_mail_head");
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        CPrint.printWarning(TAG + "DownloadFriendHead() -----------1url=" + url);

        // A url with no '/' is rejected, because the name derivation below depends on it.
        int index = url.LastIndexOf("/");
        if (index < 0)
        {
            return;
        }
        if (string.IsNullOrEmpty(fileName))
        {
            index = url.LastIndexOf("/");
            int index2 = url.Substring(0, index).LastIndexOf("/");
            fileName = url.Substring(index2 + 1, index - index2 - 1);
        }
        CPrint.printWarning(TAG + "DownloadFriendHead() 2url=" + url);
		CPrint.printWarning(TAG + "DownloadFriendHead() 2fileName=" + fileName);
        if (string.IsNullOrEmpty(fileName))
        {
            return;
        }
        // With the example above the file is cached at resFullPath + "FriendHead/abc.bydr".
        string filePath = GameSet.resFullPath + dirName_FriendHead + "/" + fileName + ".bydr";

        bool isChannelHead = false;
        if (isGetInfoFromChannel)
        {
            isChannelHead = true;
        }
        DownloadPicture.DownloadPic(url, filePath, isChannelHead, uiTex, callBack, isCache);
    }
    #endregion


    #region 清空
    /// <summary>
    /// Resets all session friend state on logout: lists are replaced with new instances rather than
    /// cleared, so any caller still holding an old list keeps its contents.
    /// inviteInfo is not reset here, and cache files are left on
    /// disk.
    /// </summary>
    public static void Clear()
    {
        friendArr_LineGameFriend = new List<string>();
        friendArr_ChannelGameFriend = new List<BYGameFriend>();
		arr_NearbyPerson = new List<BYGameFriend>();
		friendArr_BYGameFriend = new List<BYGameFriend>();
		friendArr_BlackFriend = new List<BYGameFriend>();
		friendArr_ApplyFriend = new List<BYGameFriend>();
		minerRank_FriendArr = new List<Friend>();
        time_SaveChannelFriendInfo = null;
        info_SaveChannelFriendInfo = null;
        isCallBack = false;
        isGetInfoFromChannel = false;
        // Both top-bar avatar textures go back to the default lobby head, but only if the top-bar
        // instance exists at that moment.
        if (UI_Lb_Top.self != null)
        {
            if (UI_Lb_Top.self.tex_RoleHead != null)
            {
				UI_Lb_Top.self.tex_RoleHead.mainTexture = (Texture)AssetUtil.GetAsset(AssetUtilConstant.COMMON, "Textures-GUI/by_lobby_head_");
            }

            if (UI_Lb_Top.self.aq_tex_RoleHead != null)
            {
				UI_Lb_Top.self.aq_tex_RoleHead.mainTexture = (Texture)AssetUtil.GetAsset(AssetUtilConstant.COMMON, "Textures-GUI/by_lobby_head_");
            }
        }
    }
    #endregion

    /// <summary>
    /// 按类型获得好友
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static List<BYGameFriend> GetFriendListByType(BYGameFriend.BYGameFriendType type)
    {
        // Builds a new list from friendArr_BYGameFriend only, keeping its order, so changing the
        // result leaves the source untouched. Returns an empty list if nothing matches.
        List<BYGameFriend> list = new List<BYGameFriend>();
        for (int i = 0; i < friendArr_BYGameFriend.Count; i++)
        {
            if (friendArr_BYGameFriend[i].friendType == type)
            {
                list.Add(friendArr_BYGameFriend[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Merges entries into the rank list without removing any, so earlier entries stay. A null
    /// argument is ignored.
    /// </summary>
    public static void UpdateFriendData(List<Friend> friendRankData)
    {
        if (friendRankData == null)
        {
            return;
        }

        for (int i = 0; i < friendRankData.Count; i++)
        {
            AddRankFriend(friendRankData[i]);
        }
    }

    /// <summary>
    /// Entries are deduplicated by userID. The first entry with an id stays, and a later one with
    /// the same id is dropped, even if its other fields differ.
    /// </summary>
    public static void AddRankFriend(Friend friend)
    {
        if (friend == null)
        {
            return;
        }

        //不重复添加.
        bool isExisted = false;
        for (int i = 0; i < minerRank_FriendArr.Count; i++)
        {
            if (minerRank_FriendArr[i].userID == friend.userID)
            {
                isExisted = true;
                break;
            }
        }

        if(!isExisted)
        {
            minerRank_FriendArr.Add(friend);
        }
    }

    /// <summary>
    /// Linear scan by userID that returns the first match, or null when no entry has that id.
    /// </summary>
    public static Friend GetRankFriendById(int friendId)
    {

        for (int i = 0; i < minerRank_FriendArr.Count; i++)
        {
            if (minerRank_FriendArr[i].userID == friendId)
            {
                return minerRank_FriendArr[i];
            }
        }

        return null;
    }

    #region Facebook 好友邀请信息
    /// <summary>
    /// Wraps the string in a one-element JSON array and writes it to a file keyed by openId. The
    /// in-memory inviteInfo is not updated, so LoadInviteInfo must run for it to reflect the save.
    /// </summary>
    public static void SaveInviteInfo(string inforStr)
    {
        List<object> arr = JSON.MakeArray();
        arr.Add(inforStr);
        string str_json = JSON.ToJson(arr);
        if (CPrint.isPrint)
        {
            CPrint.printString(TAG + "存储邀请信息=" + str_json);
        }
        string filePath = GameSet.resFullPath + "InviteFriendInfo_" + BY_GlobalData.g_openId;
        Sdk.Tools.writeFileFromString(str_json, filePath);
    }
    /// <summary>
    /// Sets inviteInfo from element 0 of the saved array. A missing file, empty text or a parse
    /// error leaves inviteInfo unchanged.
    /// </summary>
    public static void LoadInviteInfo()
    {
        string filePath = GameSet.resFullPath + "InviteFriendInfo_" + BY_GlobalData.g_openId;
        if (!File.Exists(filePath))
        {
            if (CPrint.isPrint)
            {
                CPrint.printWarning(TAG + "1读取邀请信息失败,没有此文件");
            }
            return;
        }

        try
        {
            string str_json = File.ReadAllText(filePath);
            if (!string.IsNullOrEmpty(str_json))
            {
                JSONObject json = JSON.Load(str_json);
                inviteInfo = (string)json[0];
            }
            else
            {
                if (CPrint.isPrint)
                {
                    CPrint.printWarning(TAG + "2读取邀请信息失败,数据为空");
                }
            }
        }
        catch (System.Exception e)
        {
            if (CPrint.isPrint)
            {
                CPrint.printException(e);
            }
        }
    }
    #endregion

    #region 保存每天赠送的信息
    /// <summary>
    /// 保存每天赠送的信息
    /// </summary>
    /// <param name="giveids"></param>
    public static void SaveGiveInfo(string giveids)
    {
        // Writes {"time":ms,"giveids":"..."} to a file keyed by numeric user id. LoadGiveInfo uses
        // the time to decide whether the ids still belong to today.
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("{");
        builder.Append("\"time\":" + Sdk.Tools.GetTime_Local() + ",");
        builder.Append("\"giveids\":\"" + giveids + "\"");
        builder.Append("}");
        if (CPrint.isPrint)
        {
            CPrint.printString(TAG + "存储赠送信息=" + builder.ToString());
        }
        string filePath = GameSet.resFullPath + "GiveMoneyInfo_" + BY_GlobalData.m_iUserId;
        Sdk.Tools.writeFileFromString(builder.ToString(), filePath);
    }
    /// <summary>
    /// 读取每天赠送的信息
    /// </summary>
    public static string LoadGiveInfo()
    {
        // Returns the saved gift ids only if they were saved on the same local calendar day.
        // Otherwise it returns an empty string.
        string filePath = GameSet.resFullPath + "GiveMoneyInfo_" + BY_GlobalData.m_iUserId;
        if (!File.Exists(filePath))
        {
            if (CPrint.isPrint)
            {
                CPrint.printWarning(TAG + "1读取赠送信息失败,没有此文件");
            }
            return string.Empty;
        }
        try
        {
            string str_json = File.ReadAllText(filePath);
            if (string.IsNullOrEmpty(str_json))
            {
                return string.Empty;
            }

            JSONObject json = JSON.Load(str_json);
            // Both times are reduced to yyyyMMdd strings, so the reset happens at local midnight
            // rather than after 24 hours. Example: saved at 23:50 and read at 00:10 gives two
            // different strings, so the ids are dropped.
            string time1 = Sdk.Tools.UnityTimeToFormat(json.optLong("time"), "yyyyMMdd");
            string time2 = Sdk.Tools.UnityTimeToFormat(Sdk.Tools.GetTime_Local(), "yyyyMMdd");
            if (!time1.Equals(time2))//不在同一天，重置并返回空
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append("{");
                builder.Append("\"time\":" + Sdk.Tools.GetTime_Local() + ",");
                builder.Append("\"giveids\":\"\"");
                builder.Append("}");
                // The file is rewritten with empty ids and the current time, so later reads today
                // also return empty until SaveGiveInfo runs again.
                Sdk.Tools.writeFileFromString(builder.ToString(), filePath);

                return string.Empty;
            }

            return json.optString("giveids");
        }
        catch (System.Exception e)
        {
            if (CPrint.isPrint)
            {
                CPrint.printException(e);
            }
            // A read or parse error returns an empty string, which callers cannot tell apart from
            // having no gifts today.
            return string.Empty;
        }
    }
    #endregion
}
