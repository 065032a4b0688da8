/*
 * Loads one named file from the streaming assets folder through a coroutine and answers section
 * and key lookups through a ConfFileReader. The caller must run asyncLoad as a coroutine. When the
 * download finishes, it loads the bytes into the reader, sets the loaded flag and calls
 * readVariable, the hook that subclasses such as AgentConf override to cache values. Lookups made
 * before that reach a reader with nothing loaded.
 */
using System.Collections;

using System.Text;
using UnityEngine;

public class StreamingAssetConf
{
    private Utilities.ConfFileReader m_pFileConfReader;
    private string m_strFileName;
    private bool m_bLaodBytesOK;

    public StreamingAssetConf(string strFileName)
    {
        m_strFileName = strFileName;
        m_pFileConfReader = new Utilities.ConfFileReader();
    }

	public IEnumerator asyncLoad() 
	{
        string path = string.Empty;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = Application.streamingAssetsPath + "/" + m_strFileName;
        }
        else
        {
            path = "file:///" + Application.streamingAssetsPath + "/" + m_strFileName;
        }

        WWW streamData = new WWW(path);
        Debug.Log("asyncLoad:path=" + path);
        while (!streamData.isDone)
        {
            // Yields the download progress each frame until WWW reports done.
            yield return streamData.progress;
        }
        // Set once the download ends, even when no bytes came back, so IfLoadBytesOK reports that
        // loading ended, not that it succeeded.
        m_bLaodBytesOK = true;
        Debug.Log("asyncLoad:end");

        if (streamData.bytes != null)
        {
            m_pFileConfReader.Load(streamData.bytes);
        }
        else
        {
            Debug.LogWarning("FAssetConf streamData.bytes == null");
        }

        // Runs even when the bytes were null, so subclasses then read only their default values.
        readVariable();
	}

	protected virtual void readVariable()
	{
	}

    public bool IfLoadBytesOK()
    {
        return m_bLaodBytesOK;
    }

	public string GetString(string section, string key, string dfValue)
	{
		return m_pFileConfReader.GetString(section, key, dfValue);
	}

	public void SetString(string section, string key, string strValue)
	{
		m_pFileConfReader.SetString(section, key, strValue);
	}

	public int GetInt(string section, string key, int dfValue)
	{
		return m_pFileConfReader.GetInt(section, key, dfValue);
	}

	public void SetInt(string section, string key, int iValue)
	{
		m_pFileConfReader.SetInt(section, key, iValue);
	}
	
	public float GetFloat(string section, string key, float dfValue)
	{
		return m_pFileConfReader.GetFloat(section, key, dfValue);
	}
	
	public void FlushConf()
	{
		// The serialized bytes returned here are not stored or written by this method.
		m_pFileConfReader.GetSerialBytes();
	}
}
