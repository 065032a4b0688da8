using System.Collections.Generic;
using UnityEngine;

namespace PokerCommon.Resource
{
    /// <summary>
    /// Loads the assets the scan modes list into AssetUtil under type iType, cloning GameObjects
    /// under warehouse, and reports progress and the end to assetLoadEvent.
    /// </summary>
    public interface IAssetLoad
    {
        void StartLoad(IAssetScanMode assetScanMode
                       , List<IAssetScanMode> lisOtherAssetScanMode
                       , IAssetLoadEvent assetLoadEvent
                       , int iType
                       , GameObject warehouse);
    }
}
