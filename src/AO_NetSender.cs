/// <summary>
/// Lobby replies routed to the AdvanceOn mode. The client sends none of these requests, so a
/// reply is only logged.
/// </summary>
public class AO_NetSender
{
    private const string TAG = "AO_NetSender ";

    public static void HandleInfoRes(byte[] pMsg, int type)
    {
        CPrint.printString(TAG + "HandleInfoRes type=" + type + ", length=" + (pMsg == null ? 0 : pMsg.Length));
    }
}
