using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port list of fish types not spawned at random (102); zero entries are padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ForbidRandSwatchCreateFish
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        [MyAttribute(20)]
        public ushort[] usFishType;
    }
}
