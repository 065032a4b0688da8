namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port ids of item messages.
    /// </summary>
    public enum GameServerMsg
    {
        // A child-port id left free by the ids in UdpMsgDef.UdpMsgNoteDef and the literal ones.
        PICKPROP = 25,
    }
}
