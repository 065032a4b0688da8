using System.Collections.Generic;

namespace PokerCommon.Resource
{
    /// <summary>
    /// Produces the list of asset paths a loader loads: ScanningAssert starts the scan, IsDone
    /// tells when it has finished, GetAssertPath gives the paths.
    /// </summary>
    public interface IAssetScanMode
    {
        void ScanningAssert();

        bool IsDone();

        List<string> GetAssertPath();
    }
}
