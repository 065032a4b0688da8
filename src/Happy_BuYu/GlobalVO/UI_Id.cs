/*
 * String ids that key the UI config rows and UIManager's registry. Each one must equal the num
 * field of a row exactly, since GetUIInfoByNum compares strings. Negative ids outlast UIManager's
 * scene-change hide passes, which hide only panels whose id parses above zero.
 */
namespace Happy_BuYu.GlobalVO
{
  /// <summary>
  /// Values are not in order of the names. For example "127" and "124" sit side by side, and "-126"
  /// and "126" are different ids, so match by value, never by position.
  /// </summary>
  public class UI_Id
  {
    public const string UIId_Login = "-101";
    public const string UIId_Download = "-102";
    /// <summary>
    /// Alert, ScreenCollider, Alert_S and DebugInfo get fixed depths 901, 902, 903 and 1000 in
    /// SetUIPanelDepth. They are also skipped when other panels' depths are computed.
    /// </summary>
    public const string UIId_Alert = "-103";
    public const string UIId_ScreenCollider = "-104";
    public const string UIId_LbBg = "-105";
    public const string UIId_LanguageSelect = "-106";
    public const string UIId_Alert_S = "-107";
    public const string UIId_DebugInfo = "-126";
    /// <summary>
    /// These lobby ids are negative, so the scene-change hide passes leave them visible. Lb_Tips
    /// gets the fixed depth 900.
    /// </summary>
    public const string UIId_Lb_ModeSelect = "-201";
    public const string UIId_Lb_Top = "-202";
    public const string UIId_Lb_Bottom = "-203";
    public const string UIId_Lb_Left = "-204";
    public const string UIId_Lb_Right = "-205";
    public const string UIId_Lb_Tips = "-206";
    public const string UIId_Lb_ChooseScene = "-207";
    /// <summary>
    /// FindUI treats these four ids as interchangeable. A request for a missing one takes over a
    /// registered sibling's panel and re-keys it. While payment is forbidden, OpenUI refuses the
    /// first three.
    /// </summary>
    public const string UIId_PayGold = "101";
    public const string UIId_PayDiamond = "102";
    public const string UIId_PayCoupon = "103";
    public const string UIId_GiftExchange = "104";
    public const string UIId_PayWait = "301";
    public const string UIId_Bag = "113";
    public const string UIId_SailPlayEffectPanel = "119";
    public const string UIId_SailShowAward = "120";
    public const string UIId_GamePause = "125";
    public const string UIId_Lb_Top2 = "127";
    public const string UIId_Lb_Top3 = "124";
    public const string UIId_Lb_Bottom2 = "128";
    /// <summary>
    /// Different from UIId_DebugInfo "-126". The sign alone separates the two keys.
    /// </summary>
    public const string UIId_Lb_Feedback = "126";
    public const string UIId_Lb_Eff_EnterFishSceneByIsland = "201";
    public const string UIId_Lb_Notice = "202";
    public const string UIId_Lb_IslandInfo = "203";
    /// <summary>
    /// FirstRecharge and MonthCard are also refused by OpenUI while payment is forbidden.
    /// </summary>
    public const string UIId_Lb_FirstRecharge = "129";
    public const string UIId_Lb_MonthCard = "130";
    public const string UIId_Lb_Forge = "131";
    /// <summary>
    /// Lb_Vip is refused while payment is forbidden. When open it has fixed depth 800 and is
    /// excluded from the depth scan.
    /// </summary>
    public const string UIId_Lb_Vip = "132";
    public const string UIId_Lb_MGMessage = "133";
    public const string UIId_Lb_Lottery = "134";
    public const string UIId_Lb_AwardFishPanel = "135";
    public const string UIId_Lb_EverydayLoginGift = "136";
    /// <summary>
    /// Only this award id has fixed depth 100 and the exclusion. The numbered award ids further
    /// down stack like ordinary panels.
    /// </summary>
    public const string UIId_Lb_ShowAwardUI = "137";
    public const string UIId_Lb_ActivityAdvertisement = "138";
    public const string UIId_Lb_ChooseLotteryPanel = "139";
    public const string UIId_Bag_SecondInfoUI = "140";
    public const string UIId_Bag_SecondGiveUI = "141";
    public const string UIId_BrokeAlert = "142";
    public const string UIId_Lb_RankingPanel = "143";
    public const string UIId_Lb_CopyMap = "144";
    public const string UIId_RunningPackLlight = "145";
    public const string UIId_ReceiveGiftPanel = "146";
    public const string UIId_ShowQingTongPaoZuo = "147";
    public const string UIId_LoginNotice = "148";
    public const string UIId_ExchangeCode = "149";
    public const string UIId_Lb_ShowAwardUI02 = "150";
    public const string UIId_Lb_ContinueGift = "151";
    public const string UIId_Lb_EnterGameSpecialAlert = "152";
    public const string UIId_Lb_ExchangeShop = "153";
    public const string UIId_Lb_ExchangeShopInfo = "154";
    public const string UIId_Lb_ShareMain = "155";
    public const string UIId_Lb_ShareCode = "156";
    public const string UIId_Lb_ShareAward = "157";
    public const string UIId_Lb_FastMatchSignUp = "158";
    public const string UIId_FastMatchWait = "159";
    public const string UIId_FastMatchResult = "160";
    public const string UIId_FastMatchNotQualify = "161";
    public const string UIId_DayTask = "162";
    public const string UIId_FastMatchStartEff = "163";
    public const string UIId_FastMatchRule = "164";
    public const string UIId_AO_Strengthen = "165";
    public const string UIId_AO_Skill = "166";
    public const string UIId_ChooseRoomPanel = "167";
    public const string UIId_NewTask = "168";
    public const string UIId_GoldenMiner = "169";
    public const string UIId_Friend = "170";
    public const string UIId_FriendSearch = "171";
    public const string UIId_Rank = "172";
    public const string UIId_FriendYZ = "173";
    public const string UIId_Faction = "174";
    public const string UIId_FactionList = "175";
    public const string UIId_FactionMember = "176";
    public const string UIId_FactionRank = "177";
    public const string UIId_FactionCreat = "178";
    public const string UIId_FactionAudit = "179";
    public const string UIId_FriendChat = "180";
    public const string UIId_AQ_Friend = "181";
    public const string UIId_AQ_Shop = "182";
    public const string UIId_AQ_Bottom = "183";
    public const string UIId_FirstKillRedPacketFish = "184";
    public const string UIId_Bag_RedPacketUI = "185";
    public const string UIId_FactionRedPacket = "186";
    public const string UIId_FactionRankGS = "187";
    public const string UIId_Lb_ShowAwardUI03 = "188";
    public const string UIId_FactionSetting = "189";
    public const string UIId_Lb_ShowAwardUI04 = "190";
    public const string UIId_EnergyExchange = "191";
    public const string UIId_AQ_Storage = "192";
    public const string UIId_MinerEntryAlert = "193";
    public const string UIId_MinerChoiceProp = "194";
    public const string UIId_FactionChat = "195";
    public const string UIId_CustomizeActivity = "196";
    public const string UIId_AQ_FishTopUi = "197";
    public const string UIId_MinerMapAward = "198";
    public const string UIId_AQ_FishInfo = "199";
    public const string UIId_AQ_FishInfo_Storage = "200";
    /// <summary>
    /// Follows "200" because "201" to "203" are already used by the Lb_ ids above.
    /// </summary>
    public const string UIId_MinerStarAlert = "204";
    public const string UIId_Lb_ShowAwardUI06 = "205";
    public const string UIId_Lb_Assistant = "206";
    public const string UIId_MinerFriendRank = "207";
    public const string UIId_RoleInfo = "208";
    public const string UIId_AQ_Top = "209";
    public const string UIId_MinerTeach = "210";
    public const string UIId_AQ_NewHelp = "211";
    public const string UIId_RunningPackLlight_Game = "212";
    /// <summary>
    /// In the exclusion list but with no fixed depth. It is stacked on top when opened, yet ignored
    /// when other panels compute their depth.
    /// </summary>
    public const string UIId_AQ_FishGuideUI = "213";
    public const string UIId_UI_SZX_LVUP = "214";
    public const string UIId_Lb_ShowAwardUI07 = "215";
    public const string UIId_Lb_ShowAwardUI08 = "216";
    /// <summary>
    /// Like every positive id, these and the fish scene ids below are hidden by all three
    /// scene-change hide passes while active.
    /// </summary>
    public const string UIId_MatchSelect = "1101";
    public const string UIId_MatchStart = "1102";
    public const string UIId_MatchResult = "1103";
    public const string UIId_MatchRule = "1104";
    public const string UIId_FishScene_BossFishCome = "5001";
    public const string UIId_FishScene_FishSchool = "5002";
    public const string UIId_FishScene_LvUp = "5003";
    public const string UIId_FishScene_NbombAim = "5004";
    public const string UIId_FishScene_BaoFu = "5005";
    public const string UIId_FishScene_EquipmentGunSkinPanel = "5006";
    public const string UIId_FishScene_Chat = "5007";
  }
}
