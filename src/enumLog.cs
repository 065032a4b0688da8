/// <summary>
/// Record numbers sent with BY_GameRecord.SendRecord.
/// </summary>
public enum enumLog
{
    OpenSailShowAward = 200,
    GetShowAward = 201,
    FreePlay_CoinCountPopup = 202,
    Congratulations_ShowFirstPackage_200 = 203,
    BoxOpened_BoxEffectStart_200 = 204,
    BoxOpened_HideTime_200 = 205,
    BoxOpened_ReceiveInvoke_200 = 206,
    BoxOpened_Final_200 = 207,
}
