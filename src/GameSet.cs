/*
 * Holds global game settings as static fields and fills them from local text files and game
 * configuration. CreateResPath runs once: it builds the resource folder path, then reads the
 * optional debug.txt and config.txt in that folder's parent. Those reads set flags here and in
 * other classes. Because config.txt is read second, its isUseLocalTime wins when both files exist.
 * LoadConfig reads the questionnaire XML into a BY_ConfGameData, and ParseConf copies those values
 * into the static fields, so ParseConf matches the file only after LoadConfig has filled the same
 * data object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Happy_BuYu.Data;
using Sdk;
using Utilities;
using UnityEngine;

/// <summary>
/// 游戏项目总配置文件
/// </summary>
public class GameSet
{
    const string TAG = "GameSet ";

    /// <summary>
    /// Appended to the parent path from Tools to form resFullPath.
    /// </summary>
    private static string RES_PATH = "/pook_line/p6/";//Windows和iosPC机都应该在游戏根目录下（Windows机上在unity_editor/）

    #region 路径
    public static string resFullPath;//项目资源存放路径

    /// <summary>
    /// 生成资源地址
    /// </summary>
    public static void CreateResPath()
    {
        // haveInit is set only at the end of the try block, so a failed attempt is retried on the
        // next call.
        if (haveInit)
        {
            return;
        }
        try
        {
            Input.multiTouchEnabled = false;


            SdkHelper.GetInstance();
            // resFullPath is set before any file is read, and both text files are looked up in its
            // parent folder.
            resFullPath = Tools.GetResPath_Parent() + RES_PATH;
            Tools.EnsureFolders(resFullPath);
            // CPrint.isPrint still has its earlier value here, because config.txt is read later.
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "resFullPath=" + resFullPath);
            }

            //debug.txt
            string pathDebug = Tools.GetParentPath(resFullPath) + "/debug.txt";
            if (File.Exists(pathDebug))
            {
                string textDebug = File.ReadAllText(pathDebug);
                m_iRunType_Debug = Tools.getByteProperty(textDebug, "m_iRunType");
                // Debug run types 1, 2 and 3 are remapped to 7, 12 and 8; any other value is kept
                // as read.
                if (m_iRunType_Debug == 1)
                {
                    m_iRunType_Debug = 7;
                }
                else if (m_iRunType_Debug == 2)//乘以自己模式配置
                {
                    m_iRunType_Debug = 12;
                }
                else if (m_iRunType_Debug == 3)
                {
                    m_iRunType_Debug = 8;
                }
                m_szLobbyVersion = Tools.getStrProperty(textDebug, "lobby_version");
                isUseLocalTime = Tools.getBooleanProperty(textDebug, "isUseLocalTime");
            }

            //config.txt
            string path1 = Tools.GetParentPath(resFullPath) + "/config.txt";
            Debug.Log(TAG + "卡里config文件路径=" + path1);
            if (File.Exists(path1))
            {
                string text = File.ReadAllText(path1);
                // Settings go straight into static flags, including those of UI_LoginBase and
                // BY_AlertPanel, so they affect those classes from this point on.
                CPrint.isPrint = Tools.getBooleanProperty(text, "isUseLogout");
                isPrint_Frequent = Tools.getBooleanProperty(text, "isPrint_Frequent");

                isRunByOldSrc = Tools.getBooleanProperty(text, "isRunByOldSrc");

                isJumpServer = Tools.getBooleanProperty(text, "isJumpServer");
                isDownloadCodePackage = Tools.getBooleanProperty(text, "isDownloadCodePackage");
                isCheckResVer = Tools.getBooleanProperty(text, "isCheckResVer");

                isOpenSetServerAdress = Tools.getBooleanProperty(text, "isOpenSetServerAdress");
                isDebug1Yuan = Tools.getBooleanProperty(text, "isDebug1Yuan");
                isUseLocalTime = Tools.getBooleanProperty(text, "isUseLocalTime");

                isWriteToolsLog = Tools.getBooleanProperty(text, "isWriteToolsLog");

                isShowDebugInfo = Tools.getBooleanProperty(text, "isShowDebugInfo");

                isShowAdventureDebugBtn = Tools.getBooleanProperty(text, "isShowAdventureDebugBtn");

                UI_LoginBase.useGuest = Tools.getBooleanProperty(text, "useGuest");
                UI_LoginBase.isNewGuest = Tools.getBooleanProperty(text, "isNewGuest");

                BY_AlertPanel.isTestAlertFreeMemoryNotEnough = Tools.getBooleanProperty(text, "isTestAlertFreeMemoryNotEnough");

                //是否一分厅或二分厅
                m_iRunType = Tools.getByteProperty(text, "m_iRunType");

                CPrint.printString(TAG + "是否打印=" + CPrint.isPrint);
                CPrint.printString(TAG + "是否打印频繁的=" + isPrint_Frequent);
                CPrint.printString(TAG + "是否根据老的代码运行=" + isRunByOldSrc);
                CPrint.printString(TAG + "是否跳过服务器维护=" + isJumpServer);
                CPrint.printString(TAG + "是否下载程序包=" + isDownloadCodePackage);
                CPrint.printString(TAG + "是否检测资源版本=" + isCheckResVer);
                CPrint.printString(TAG + "是否打开服务器地址设置界面=" + isOpenSetServerAdress);
                CPrint.printString(TAG + "是否设置支付为1元=" + isDebug1Yuan);
                CPrint.printString(TAG + "是否使用本地时间=" + isUseLocalTime);
                CPrint.printString(TAG + "是否写入工具日志=" + isWriteToolsLog);
                CPrint.printString(TAG + "是否显示debug信息=" + isShowDebugInfo);
                CPrint.printString(TAG + "是否显示抓抓乐一键通关按钮=" + isShowAdventureDebugBtn);

                CPrint.printString(TAG + "有游客登录=" + UI_LoginBase.useGuest);
                CPrint.printString(TAG + "是否使用新游客=" + UI_LoginBase.isNewGuest);
                CPrint.printString(TAG + "是否测试提示剩余内存不足=" + BY_AlertPanel.isTestAlertFreeMemoryNotEnough);
            }

            Debug.Log(TAG + "捕鱼运行模式=" + m_iRunType + " ," + m_iRunType_Debug);
            Debug.Log(TAG + "大厅版本=" + m_szLobbyVersion);
            haveInit = true;
        }
        catch (Exception)
        {
            // Any exception is swallowed and the fields set so far stay as they are; the warning
            // appears only when printing is on.
            if (CPrint.isPrint)
            {
                Debug.LogWarning(TAG + "亲，您的SD卡被占用了，请确认SD卡的状态！");
            }
        }
    }

    public static bool isDownloadCodePackage = true;//是否下载程序包，不同意程序包升级为true，是程序包升级也应为true
    public static bool isCheckResVer = true;// 是否检测资源版本，不同意为true

    public static bool isUnloadRes = true;

    #endregion 路径

    static public bool ParseConf(BY_ConfGameData data)
    {
        // Copies without checks and always returns true.
        confData_QuestionUrl = data.confData_QuestionUrl;
        questionOpen = data.questionOpen;
        questionStartTime = data.questionStartTime;
        questionEndTime = data.questionEndTime;
        
        confData_lineCustomerServiceURL = data.confData_lineCustomerServiceURL;

        return true;
    }

    public static string m_szLobbyVersion = string.Empty;//大厅的版本
    public static bool isPrint_Frequent = false;
    public static bool haveInit = false;

    public static bool isWriteToolsLog = false;
    public static bool isRunByOldSrc = false;
    public static bool isJumpServer = false;
    public static bool isOpenSetServerAdress = false;
    public static bool isDebug1Yuan = false;
    public static bool isUseLocalTime = false;
    public static bool isShowDebugInfo = false;
    public static bool isShowAdventureDebugBtn = false;

    /// <summary>
    /// 捕鱼运行模式
    /// </summary>
    public static int m_iRunType = 0;


    /// <summary>
    /// 调试用的捕鱼运行模式
    /// </summary>
    public static int m_iRunType_Debug = 0;

    /// <summary>
    /// 加载配置
    /// </summary>
    public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
    {
        string c = string.Empty;
        // The file is read from the application's data folder, and nothing in this method catches
        // a failure to read it.
        c = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/questionCof.xml");
        m_pConfReader.LoadStr(c);
        // Only index_1 is read; its value is split on tabs and the second field is taken as the
        // questionnaire URL.
        for (int i = 0; i < 1; i++)
        {
            string str = m_pConfReader.GetString("questionCof", string.Format("index_{0}", i + 1), string.Empty);
            // A missing or empty entry leaves the data's URL unchanged.
            if (string.IsNullOrEmpty(str))
            {
                continue;
            }
            List<string> list = Tools.SplitToStrArr(str, '\t');
            if (list == null)
            {
                continue;
            }
            m_ConfGameData.confData_QuestionUrl = list[1];
        }
        // A missing questionOpen key defaults to 1 here, while the static field stays 0 until
        // ParseConf copies this value.
        m_ConfGameData.questionOpen = m_pConfReader.GetInt("question_set", "questionOpen", 1);
        m_ConfGameData.questionStartTime = m_pConfReader.GetString("question_set", "starttime", string.Empty);
        m_ConfGameData.questionEndTime = m_pConfReader.GetString("question_set", "endtime", string.Empty);

        m_ConfGameData.confData_lineCustomerServiceURL = m_pConfReader.GetString("question_set", "lineCustomerServiceURL", string.Empty);
    }

    #region 问卷的地址
    /// <summary>
    /// 问卷地址
    /// </summary>
    public static string confData_QuestionUrl = string.Empty;
    /// <summary>
    /// 是否开启问卷系统
    /// </summary>
    public static int questionOpen = 0;
    /// <summary>
    /// 开始时间
    /// </summary>
    public static string questionStartTime = string.Empty;
    /// <summary>
    /// 结束时间
    /// </summary>
    public static string questionEndTime = string.Empty;

    public static string confData_lineCustomerServiceURL = string.Empty;

    #endregion
}
