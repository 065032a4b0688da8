using PokerCommon.Resource;
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.BaseLogic
{
	/// <summary>
	/// 资源信息
	/// </summary>
	public class ResourceDataInfo
	{
		/// <summary> 需要加载的asset的扫描方式 </summary>
		public IAssetScanMode assetScanMode;
		/// <summary> 需要加载的asset的类型list </summary>
		public List<IAssetScanMode> lisOtherAssetScanMode = new List<IAssetScanMode>();
		/// <summary> 需要加载的asset的加载类型 </summary>
		public IAssetLoad assetLoad;
		/// <summary> 加载的资源挂载到仓库父级</summary>
		public GameObject wearhouses;
		/// <summary>资源类型</summary>
		public int iType;
	}
}
