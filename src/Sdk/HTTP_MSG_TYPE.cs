namespace Sdk
{
    /// <summary>
    /// Lobby HTTP request types that CHttpRequest treats specially.
    /// </summary>
    public enum HTTP_MSG_TYPE
    {
        /// <summary> 登录 (BY_LbHttpMsgReq request 3), sent as a POST </summary>
        LOGIN_RESP = 3,
    }
}
