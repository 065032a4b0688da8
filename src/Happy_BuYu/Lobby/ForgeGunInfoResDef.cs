using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-1-1-53B 枪支强化信息返回 (PokerEProtocol.FISH_GUN_FORGE_GM); BY_LbMainCommand keeps the
    /// needs of the next forge level in the player node.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ForgeGunInfoResDef
    {
        public int iResult;
        public int iNextWeaponLevel;            // -1 已满级
        public int iNeedMaterial0;              // 海核心
        public int iNeedMaterial1;              // 大齿轮
        public int iNeedMaterial2;              // 小齿轮
        public int iNeedMaterial3;              // 海核物质
        public int iSucNeedEssence;             // 枪魂
    }
}
