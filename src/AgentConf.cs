/// <summary>
/// Loads the channel settings file "agent.txt" through the StreamingAssetConf base and caches the
/// values as fields. Nothing is read when the object is built: the base asyncLoad coroutine must
/// finish first, and then it calls readVariable, which fills the fields. Until then the getters
/// return defaults: empty URLs, zero ids, and a null name and section. The agent_info use_section
/// value chooses which server_conf_&lt;value&gt; section supplies the URLs. getInst creates one
/// shared instance on first call and returns it on every later call.
/// </summary>
public class AgentConf : StreamingAssetConf
{
    /*----------------
     * 发行渠道可配置
     * --------------*/
    private int m_iAgentID;   // 渠道ID
    /// <summary>
    /// Falls back to 11 when agent_info has no platform_id key, while m_iAgentID falls back to 0.
    /// </summary>
    private int m_iPlatformID; // 平台渠道ID

    private string m_strAgentFirstName;

    /*----------------
    * 必配置参数
    * --------------*/
    private string m_strServerConfSec;
    private bool m_bIsRelease;

    public AgentConf()
        : base("agent.txt")
    {

    }

    private static AgentConf g_pAgentConf = null;
    /// <summary>
    /// Creating the instance here does not load the file, so whoever calls getInst first must also
    /// run asyncLoad before the getters hold real values.
    /// </summary>
    public static AgentConf getInst()
    {
        if (g_pAgentConf == null)
        {
            g_pAgentConf = new AgentConf();
        }

        return g_pAgentConf;
    }

    protected override void readVariable()
    {
        // Example: use_section "test" gives m_bIsRelease false and section "server_conf_test", and
        // a missing key gives "release", so the section is "server_conf_release" and m_bIsRelease
        // is true.
        string strUseSection = GetString("agent_info", "use_section", "release");
        m_bIsRelease = (strUseSection == "release");

        m_strServerConfSec = "server_conf_" + strUseSection;

        // Every URL below is read from the chosen server section and becomes empty when its key is
        // missing.
        string url = GetString(m_strServerConfSec, "http_url", string.Empty);
        m_strHttpUrl = url;
        m_strBullUrl = GetString(m_strServerConfSec, "bull_url", string.Empty);
        m_strNormalActUrl = GetString(m_strServerConfSec, "norml_act_url", string.Empty);
        m_strQiHooVacCallBackUrl = GetString(m_strServerConfSec, "qihoo_charge_url", string.Empty);
        m_iAgentID = GetInt("agent_info", "agent_id", 0);
        m_iPlatformID = GetInt("agent_info", "platform_id", 11);
        Utilities.Logger.LogWarning("m_iPlatformID= " + m_iPlatformID);
        m_strAgentFirstName = GetString("agent_info", "agent_first_name", string.Empty);
    }

    /// <summary>
    /// These start empty, so the URL getters return "" rather than null before readVariable has
    /// run.
    /// </summary>
    private string m_strHttpUrl = string.Empty;
    private string m_strBullUrl = string.Empty;
    private string m_strNormalActUrl = string.Empty;
    private string m_strQiHooVacCallBackUrl = string.Empty;

    public string getHttpUrl()
    {
        return m_strHttpUrl;
    }

    public string getBullUrl()
    {
        return m_strBullUrl;
    }

    public string getNormalActUrl()
    {
        return m_strNormalActUrl;
    }

    public string getQiHooVacCallbackUrl()
    {
        return m_strQiHooVacCallBackUrl;
    }

    public int getAgentId()
    {
        return m_iAgentID;
    }

    public int getPlatformId()
    {
        return m_iPlatformID;
    }

    public string getAgentFirstName()
    {
        return m_strAgentFirstName;
    }

    public bool isRelease()
    {
        return m_bIsRelease;
    }

    public string getSectionName()
    {
        return m_strServerConfSec;
    }

    /// <summary>
    /// Returns the fixed 9001 whatever the file contains.
    /// </summary>
    public int getInfullType()
    {
        return 9001;
    }
}
