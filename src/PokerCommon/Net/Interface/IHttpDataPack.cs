namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// Text encoding of an HTTP message body (and its reverse for the reply).
    /// </summary>
    public interface IHttpDataPack
    {
        string Pack(byte[] bytes);

        byte[] unPack(string strData);
    }
}
