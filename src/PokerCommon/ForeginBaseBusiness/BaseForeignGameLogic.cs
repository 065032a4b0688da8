/*
 * Base game-logic command for the foreign build. It stores the agent id and client version for
 * subclasses, answers the IGameLogicCommand calls with empty bodies, and offers virtual
 * StartGameFinal and VersionUpdate hooks for subclasses to override. COMMON_ERROR gives the shared
 * error codes names.
 */
using UnityEngine;

using Sdk;

using PokerCommon.MsgIntercept.Interface;

namespace PokerCommon.ForeginBaseBusiness
{
    public class BaseForeignGameLogic : IGameLogicCommand
    {
        protected int m_iAgentId;
        protected string m_szVersionClient;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseForeignGameLogic(int iAgentId, string szVersionClient)
        {
            m_iAgentId = iAgentId;
            m_szVersionClient = szVersionClient;
        }

        public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
        }

        public void HandleInsideMsg(string strMsgType, object msgContent)
        {
        }

        /// <summary>
        /// 登录界面按钮事件
        /// </summary>
        public virtual void StartGameFinal() { }

        //android判断是否在VersionCheckResultHandler处理
        public virtual void VersionUpdate(string url, bool bEnforcementUpdate) { }

        public void UpdateFiftyMs() { }

        /// <summary>
        /// The enum is nested, so callers name it BaseForeignGameLogic.COMMON_ERROR; its codes run
        /// consecutively from 94 to 99.
        /// </summary>
        public enum COMMON_ERROR : int
        {
            MAINTANCE = 94,
            VERSION_OLD = 95,
            VERSION_EXPIRED = 96,
            TOKEN_EXPIRY = 97,
            COMMON_ERROR = 98,
            SYSTEM_ERROR = 99,
        }
    }
}
