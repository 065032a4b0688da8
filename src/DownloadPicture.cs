using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// Fetches a picture by URL into a UITexture. With isCache a file already at the save path is
/// used instead of the network, and a downloaded picture is saved there. The work runs off the
/// main thread; the texture and the callback (url, bytes) are set on the main thread on a later
/// frame. The callback also comes on failure, with empty bytes, so callers counting finished
/// downloads do not wait forever.
/// </summary>
public class DownloadPicture : MonoBehaviour
{
    private const string TAG = "DownloadPicture ";

    private class DownloadResult
    {
        public string url;
        public byte[] data;
        public UITexture tex;
        public Callback<string, byte[]> callBack;
    }

    private static DownloadPicture self;
    private static HttpClient m_httpClient;
    private static Queue<DownloadResult> m_queResult = new Queue<DownloadResult>();

    /// <summary>
    /// isChannelHead marks a head picture from the login channel; it is fetched the same way.
    /// </summary>
    public static void DownloadPic(string url, string filePath, bool isChannelHead, UITexture tex, Callback<string, byte[]> callBack = null, bool isCache = false)
    {
        EnsureRunner();
        DownloadResult result = new DownloadResult();
        result.url = url;
        result.tex = tex;
        result.callBack = callBack;

        if (isCache && !string.IsNullOrEmpty(filePath) && File.Exists(filePath))
        {
            result.data = File.ReadAllBytes(filePath);
            Enqueue(result);
            return;
        }

        try
        {
            if (m_httpClient == null)
            {
                m_httpClient = new HttpClient();
                m_httpClient.Timeout = TimeSpan.FromSeconds(20);
            }
            m_httpClient.GetByteArrayAsync(url).ContinueWith(t =>
            {
                if (t.IsFaulted || t.IsCanceled)
                {
                    if (CPrint.isPrint)
                    {
                        Debug.LogWarning(TAG + "download failed " + url);
                    }
                    result.data = new byte[0];
                }
                else
                {
                    result.data = t.Result;
                    if (isCache && !string.IsNullOrEmpty(filePath))
                    {
                        try
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                            File.WriteAllBytes(filePath, result.data);
                        }
                        catch (Exception e)
                        {
                            Debug.LogWarning(TAG + "save failed " + filePath + " " + e.Message);
                        }
                    }
                }
                Enqueue(result);
            });
        }
        catch (Exception e)
        {
            // A malformed url fails here, before any request.
            if (CPrint.isPrint)
            {
                Debug.LogWarning(TAG + "download failed " + url + " " + e.Message);
            }
            result.data = new byte[0];
            Enqueue(result);
        }
    }

    private static void Enqueue(DownloadResult result)
    {
        lock (m_queResult)
        {
            m_queResult.Enqueue(result);
        }
    }

    private static void EnsureRunner()
    {
        if (self != null)
        {
            return;
        }
        GameObject go = new GameObject("DownloadPicture");
        DontDestroyOnLoad(go);
        self = go.AddComponent<DownloadPicture>();
    }

    void Update()
    {
        while (true)
        {
            DownloadResult result;
            lock (m_queResult)
            {
                if (m_queResult.Count == 0)
                {
                    break;
                }
                result = m_queResult.Dequeue();
            }
            if (result.tex != null && result.data.Length > 0)
            {
                Texture2D texture = new Texture2D(2, 2);
                if (texture.LoadImage(result.data))
                {
                    result.tex.mainTexture = texture;
                }
            }
            if (result.callBack != null)
            {
                result.callBack(result.url, result.data);
            }
        }
    }
}
