namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// Logical message header: Pack writes the header into the first bytes of the serialised
    /// message in place; UnPack returns the message type of a received body.
    /// </summary>
    public interface ILogicDataPack
    {
        void Pack(byte[] pData, int msgType);

        int UnPack(byte[] pData);
    }
}
