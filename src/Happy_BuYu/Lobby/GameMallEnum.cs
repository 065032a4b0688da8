namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Shop (order number) web request types. The reply comes back with the type its request was
    /// sent with, so the values are the request numbers; the fish scene's interface mediator
    /// routes the same numbers (56/59 and 57) to PayWayBase.
    /// </summary>
    public enum GameMallEnum
    {
        PayOrderFor91 = 56,
        NetSign_GetOrderForServer = 57,
        PayOrderForWU = 59,
    }
}
