using UnityEngine;

/// <summary>
/// Effect delay: each time it is enabled it hides the object's children and shows them again
/// after delayTime seconds. Disabling it cancels a pending show, so disabling and enabling again
/// restarts the countdown.
/// </summary>
public class Delay : MonoBehaviour
{
    public float delayTime = 1.0f;

    void OnEnable()
    {
        SetChildrenActive(false);
        CancelInvoke("DelayFunc");
        Invoke("DelayFunc", delayTime);
    }

    void OnDisable()
    {
        CancelInvoke("DelayFunc");
    }

    void DelayFunc()
    {
        SetChildrenActive(true);
    }

    private void SetChildrenActive(bool bActive)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(bActive);
        }
    }
}
