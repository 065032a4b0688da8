using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Resource;
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.BaseLogic
{
	/// <summary>
	/// Per-scene startup settings read once in Start; empty namespace strings skip reflection
	/// lookup.
	/// </summary>
	public class SceneMainInitInfo
    {
        /// <summary> 是否要加载asset </summary>
        public bool m_bLoadAsset;
        /// <summary> 是否需要初始化ui并且加载ui资源 </summary>
        public bool m_bInitUIAsset;
        /// <summary> 主ui的加载路径 </summary>
        public string m_sMainUIAssetPath = string.Empty;
        /// <summary> 主ui的资源类型AssetType的int值 </summary>
        public int m_sMainUIAssetType;
        /// <summary> ui panel 预制体初始化命名空间 </summary>
        public string m_sMainUIPanelNameSpace = string.Empty;
        /// <summary> 需要初始化的子 ui panel info––key==组件名字，value==路径 </summary>
        public Dictionary<string, string> m_dicSonPanelInfo = new Dictionary<string, string>();
        /// <summary> 需要初始化的asset列表 </summary>
        public List<ResourceDataInfo> m_lisResourceDataInfos = new List<ResourceDataInfo>();
        /// <summary> 要初始化的command命名空间 </summary>
        public string m_sCommandNameSpace = string.Empty;
        /// <summary> 需要初始化的command </summary>
        public List<IGameLogicCommand> m_lisGameLogicCommand = new List<IGameLogicCommand>();
        /// <summary> 要初始化的命名空间 </summary>
        public string m_sMediatorNameSpace = string.Empty;
        /// <summary> 需要初始化的中介者 </summary>
        public List<IGameLogicMediator> m_lisGameLogicMediator = new List<IGameLogicMediator>();
        /// <summary> 初始化命令中心  </summary>
        public DispatcherInitInfo dispatcherInitInfo = new DispatcherInitInfo();
        /// <summary> 是否需要bull连接 </summary>
        public bool m_bBullConnect;
    }
}
