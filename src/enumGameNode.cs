/// <summary>
/// Game node numbers sent with BY_GameRecord.SendGameNode.
/// </summary>
public enum enumGameNode
{
    ReceiveStartPackage_209 = 209,
}
