using System;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// 每日任务信息 of the fish scene, handed back to the lobby in BY_GlobalData.m_listDailyTaskInfo.
    /// </summary>
    [Serializable]
    public class GameDailyTaskInfo
    {
    }
}
