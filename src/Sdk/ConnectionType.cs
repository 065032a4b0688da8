namespace Sdk
{
    /// <summary>
    /// HTTP method of a CSimpleHttp request.
    /// </summary>
    public enum ConnectionType
    {
        GET,
        POST,
    }
}
