namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// TCP framing: Pack wraps one body in a frame; PushData takes received bytes and returns how
    /// many whole frames are ready (-1 on a broken stream); GetData hands out their bodies in
    /// order.
    /// </summary>
    public interface IDataPack
    {
        byte[] Pack(byte[] data, bool bEncrypt);

        int PushData(byte[] data, int len);

        byte[] GetData();
    }
}
