/// <summary>
/// 游戏日志
/// </summary>
public class GameLog
{
    const string TAG = "GameLog "; 
    const string fileName_Log = "log_net.txt";//网络数据

    /// <summary>
    /// 通讯日志
    /// </summary>
    public static void Log_Net(string logStr)
    {
    }
}
