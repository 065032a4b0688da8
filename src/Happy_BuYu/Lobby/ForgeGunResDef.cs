using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-3-1-54B 枪支强化返回 (PokerEProtocol.FISH_GUN_FORGE_GD): 0 成功, 2 失败, 3 材料不足
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ForgeGunResDef
    {
        public int iResult;
        public int iSucNeedEssence;
    }
}
