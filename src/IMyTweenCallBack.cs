using System.Collections;

/// <summary>
/// Receiver named by an iTween hashtable's "myoncomplete" entry; the tween calls it when done,
/// with the "myoncompleteparam" entry (or null).
/// </summary>
public interface IMyTweenCallBack
{
    void DoTweenCallBack(Hashtable hashParam);
}
