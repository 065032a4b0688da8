/*
 * Gets the game configuration into BY_CenterServerManage.confData at startup, then shows startGo
 * and starts the login version check. Start first uses a cached config if one is present.
 * Otherwise mobile builds download a fresh bundle, and other platforms load from Resources or a
 * local bundle file. The download runs on a worker thread while a coroutine polls it each frame,
 * and LoadBundle then turns the bytes into a bundle on the main thread. Any download or bundle
 * failure falls back to LoadGameConfig1, so the local copy is the last source tried.
 */
using UnityEngine;
using System.Collections;
using Sdk;
using PokerUtil;
using PokerData;
using PokerCommon.Util;

public class BY_LoadNetConf : MonoBehaviour
{

    const string TAG = "BY_LoadNetConf ";

    public GameObject startGo;

    void Start()
    {
        
		AssetUtil.resRelativeDir = "BY/";
        GameSet.CreateResPath();

        Happy_BuYu.GlobalVO.BY_CenterServerManage.LoadFile();
		Happy_BuYu.GlobalVO.BY_GlobalMethod.SetDesignInfo();

        if (CPrint.isPrint) Debug.Log(TAG + "Start() BY_CenterServerManage.confData=" + Happy_BuYu.GlobalVO.BY_CenterServerManage.confData);
		
        // A non-null confData after LoadFile means a cached config exists, so neither a download
        // nor a local load happens.
        if (Happy_BuYu.GlobalVO.BY_CenterServerManage.confData != null)
        {
            startGo.SetActive(true);
            if (UI_LoginBase.self != null)
            {
                UI_LoginBase.self.StartCheckVer();
            }
        }
        else
        {
            if (CPrint.isPrint) Debug.Log(TAG + "Application.platform=" + Application.platform);

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                StartCoroutine(UpdateGameConf());
            }
            else
            {
                LoadGameConfig1();
            }
        }
    }

    /// <summary>
    /// startGo is shown only when loading succeeded, but the version check starts in both cases.
    /// </summary>
    void LoadGameConfig1()
    {
        string errorInfo = LoadGameConfig();
        if (CPrint.isPrint) Debug.Log(TAG + "LoadGameConfig1() errorInfo=" + errorInfo);
        if (errorInfo == null)
        {
            startGo.SetActive(true);
        }

        if (UI_LoginBase.self != null)
        {
            UI_LoginBase.self.StartCheckVer();
        }
    }

    /// <summary>
    /// Returns null on success or a message string when the external file is missing; callers treat
    /// any non-null result as failure.
    /// </summary>
    public static string LoadGameConfig()
    {
        if (CPrint.isPrint) Debug.Log(TAG + "IfResourcesLoad=" + Happy_BuYu.GlobalVO.BY_GlobalMethod.IfResourcesLoad());

        if (Happy_BuYu.GlobalVO.BY_GlobalMethod.IfResourcesLoad())
        {
            //从resources资源目录下加载
            string path = Happy_BuYu.GlobalVO.BY_GlobalMethod.GetLoadFileFullPath("Common/Profiles/GameConfig");
            Object _obj = Resources.Load(path);
            Happy_BuYu.GlobalVO.BY_CenterServerManage.confData = _obj as Happy_BuYu.Data.BY_ConfGameData;
            Happy_BuYu.GlobalVO.BY_CenterServerManage.LoadConfig();
        }
        else
        {
            //从外部目录下加载
            string path = Happy_BuYu.GlobalVO.BY_GlobalMethod.GetLoadFileFullPath("Common/Profiles/GameConfig.dat");
            // Single slashes become backslashes, and any resulting double backslash becomes '//':
            // 'a/b' turns into 'a\b', while 'a//b' comes back as 'a//b'.
            path = path.Replace("/", "\\");
            path = path.Replace(@"\\", "//");

            if (System.IO.File.Exists(path) == false)
            {
                if (CPrint.isPrint) { Debug.Log(TAG + "LoadGameConfig() path=" + path); }
                return "配置文件不存在";
            }
           
            AssetBundle bigBundle = null;
            bigBundle = AssetBundle.CreateFromFile(path);
            // mainAsset is cast with as, so a bundle holding another type leaves confData null
            // before LoadConfig runs.
            Happy_BuYu.GlobalVO.BY_CenterServerManage.confData = (bigBundle.mainAsset as Happy_BuYu.Data.BY_ConfGameData);
            Happy_BuYu.GlobalVO.BY_CenterServerManage.LoadConfig();
        }

        return null;
    }

    IEnumerator UpdateGameConf()
    {
        string fileName = "GameConfig.bydr123";
        // The local time is appended as a query value, so each request URL differs.
        fileName = fileName + "?key=" + Tools.GetTime_Local();

        string netConfPath = Happy_BuYu.GlobalVO.BY_CenterServerManage.GetConfUrl();
        // WindowsEditor shares the android folder, and any other platform leaves the base URL
        // without a version or file name; Start only reaches this coroutine on Android or iPhone.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            netConfPath = netConfPath + "/" + Happy_BuYu.GlobalVO.BY_CenterServerManage.m_szLobbyVersion + "/android/" + fileName;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            netConfPath = netConfPath + "/" + Happy_BuYu.GlobalVO.BY_CenterServerManage.m_szLobbyVersion + "/ios/" + fileName;
        }

        if (CPrint.isPrint) Debug.Log(TAG + "开始下载GameConf，netConfPath=" + netConfPath);

        // Yields one frame before the blocking request starts.
        yield return null;

        // isError and bits are captured by the worker lambda and read only after the thread has
        // finished, which the IsAlive loop below guarantees.
        bool isError = true;
        byte[] bits = null;
        string savePath = GameSet.resFullPath + fileName;
        System.Net.HttpWebRequest request = null;
        System.Net.HttpWebResponse response = null;
        System.IO.Stream reader = null;

        System.Threading.Thread worker = new System.Threading.Thread(() =>
        {
        try
        {
            request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(netConfPath);
            request.AllowAutoRedirect = true;
            response = (System.Net.HttpWebResponse)request.GetResponse();
            System.Net.HttpStatusCode statusCode = response.StatusCode;
            if (CPrint.isPrint) Debug.Log(TAG + "下载GameConf配置，Code=" + (int)statusCode);
            // Any status other than 200 leaves isError true and triggers the local fallback.
            if ((int)statusCode == 200)
            {
                reader = request.GetResponse().GetResponseStream(); //获取文件流
                if (reader != null)
                {
                    //把下载的内容写入本地
                    System.IO.FileStream fs = new System.IO.FileStream(savePath, System.IO.FileMode.Create);
                    byte[] buffer = new byte[4096];
                    int len = 0;
                    while ((len = reader.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fs.Write(buffer, 0, len);
                    }
                    reader.Close();
                    fs.Close();
                    // The bytes are read back from the saved file, so the bundle is built from
                    // exactly what was written to disk.
                    bits = System.IO.File.ReadAllBytes(savePath);
                    isError = false;
                }
            }
        }
        catch (System.Exception ex)
        {
            CPrint.printException(ex);
        }
        });
        worker.Start();
        // Polling IsAlive once per frame keeps the main thread running while the download blocks
        // the worker.
        while (worker.IsAlive)
        {
            yield return null;
        }

        if (isError)
        {
            if (CPrint.isPrint) Debug.Log(TAG + "下载GameConf配置文件失败");
            LoadGameConfig1();
        }
        else
        {
            StartCoroutine(LoadBundle(bits));
        }
    }

    IEnumerator LoadBundle(byte[] decryptedData)
    {
        AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(decryptedData);
        // Yielding the create request waits until the bundle has finished loading.
        yield return acr;
        // A null bundle or a failing LoadConfig throws inside this block and falls back to the
        // local config; startGo is shown only after LoadConfig returns.
        try
        {
            AssetBundle bundle = acr.assetBundle;
            Happy_BuYu.GlobalVO.BY_CenterServerManage.confData = (bundle.mainAsset as Happy_BuYu.Data.BY_ConfGameData);
            Happy_BuYu.GlobalVO.BY_CenterServerManage.LoadConfig();
            startGo.SetActive(true);
            if (CPrint.isPrint) Debug.Log(TAG + "GameConf配置下载完成");
            if (UI_LoginBase.self != null)
            {
                UI_LoginBase.self.StartCheckVer();
            }
        }
        catch (System.Exception ex)
        {
            if (CPrint.isPrint) Debug.Log(TAG + "下载的GameConf配置文件异常");
            CPrint.printException(ex);
            LoadGameConfig1();
        }
    }

}
