/*
 * Each step becomes a query of user id, step and an optional escaped note, appended to the run
 * type's record url and sent on one shared HttpClient made on first use; only the url must be set
 * first.
 */
using System;
using System.Net.Http;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYus.Util
{
    /// <summary>
    /// Funnel analytics: each numbered step (and an optional note) goes as a fire-and-forget GET
    /// to the run type's gameRecordUrl; nothing is sent while that url is empty.
    /// </summary>
    public class BY_GameRecord
    {
        private const string TAG = "BY_GameRecord ";
        private static BY_GameRecord m_instance;
        private static HttpClient m_httpClient;

        public static BY_GameRecord getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new BY_GameRecord();
            }
            return m_instance;
        }

        public void SendRecord(int iUserId, int iStep)
        {
            Send("uid=" + iUserId + "&step=" + iStep);
        }

        public void SendGameNode(int iUserId, int iStep, string strNode)
        {
            // A null note becomes empty, and escaping keeps a note such as a&b (sent as a%26b)
            // from splitting the query.
            Send("uid=" + iUserId + "&step=" + iStep + "&node=" + Uri.EscapeDataString(strNode ?? string.Empty));
        }

        private void Send(string strQuery)
        {
            string strUrl = BY_CenterServerManage.GetGameRecordUrl();
            if (string.IsNullOrEmpty(strUrl))
            {
                return;
            }
            // A url ending in r?x=1 gets &uid=5&step=2 added; one with no ? gets ?uid=5&step=2.
            strUrl += (strUrl.Contains("?") ? "&" : "?") + strQuery;
            try
            {
                if (m_httpClient == null)
                {
                    m_httpClient = new HttpClient();
                    // The client is kept for every later send, so this 10-second limit bounds each
                    // request.
                    m_httpClient.Timeout = TimeSpan.FromSeconds(10);
                }
                // The reply is not read; failures are only logged.
                m_httpClient.GetAsync(strUrl).ContinueWith(t =>
                {
                    if (t.IsFaulted && CPrint.isPrint)
                    {
                        UnityEngine.Debug.LogWarning(TAG + "send failed " + strUrl);
                    }
                });
            }
            catch (Exception e)
            {
                // Errors thrown before the request starts land here instead of in the
                // continuation.
                if (CPrint.isPrint)
                {
                    UnityEngine.Debug.LogWarning(TAG + e.Message);
                }
            }
        }
    }
}
