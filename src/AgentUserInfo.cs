/// <summary>
/// Holds the logged-in agent's name, token, money, ticket count and relief count in static fields
/// through paired setters and getters, so there is one set of values per process. Unset strings are
/// null and unset counts are 0.
/// </summary>
public class AgentUserInfo
{
    protected static string strAgentName;
    protected static string strAgentToken;
    protected static int iMoney;
    protected static int iTicket;
    /// <summary>
    /// Read and written only through setReliefCount and getReliefCount.
    /// </summary>
    protected static int iGetFreeMoneyNum;

    public static void setAgentName(string agentName)
    {
        strAgentName = agentName;
    }
    public static string getAgentName()
    {
        return strAgentName;
    }

    public static void setAgentToken(string agentToken)
    {
        strAgentToken = agentToken;
    }
    public static string  getAgentToken()
    {
        return strAgentToken;
    }

    public static void setMoney(int money)
    {
        iMoney = money;
    }
    public static int getMoney()
    {
        return iMoney;
    }
    public static void setTicket(int ticket)
    {
        iTicket = ticket;
    }
    public static int getTicket()
    {
        return iTicket;
    }
    public static void setReliefCount(int relief)
    {
        iGetFreeMoneyNum = relief;
    }
    public static int getReliefCount()
    {
        return iGetFreeMoneyNum;
    }
}
