using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

/// <summary>
/// Fish-scene warning (5001) that a boss fish is coming: shows the boss's name for a few
/// seconds, then hides itself.
/// </summary>
public class UI_BossFishCome : BY_BasePanel
{
    private const string TAG = "UI_BossFishCome ";
    public static UI_BossFishCome self = null;

    /// <summary>
    /// Seconds the warning stays.
    /// </summary>
    public const float SHOW_TIME = 3f;

    public UILabel lab_name;

    /// <summary>
    /// Creates the panel hidden, so a boss warning opens without loading.
    /// </summary>
    public static void LoadUI()
    {
        if (self == null)
        {
            UIManager.OpenUI("5001");
        }
        if (self != null)
        {
            self.gameObject.SetActive(false);
        }
    }

    public override void Awake()
    {
        self = this;
        base.Awake();
    }

    /// <summary>
    /// objEx is the boss's fish type.
    /// </summary>
    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        if (!(objEx is int))
        {
            return;
        }
        if (lab_name != null)
        {
            lab_name.text = BY_FishProfiles.GetFishName((int)objEx);
        }
        CancelInvoke("PlayCancel");
        Invoke("PlayCancel", SHOW_TIME);
    }

    /// <summary>
    /// Stops the warning and hides the panel.
    /// </summary>
    public void PlayCancel()
    {
        CancelInvoke("PlayCancel");
        gameObject.SetActive(false);
    }

    public override void HideUI()
    {
        PlayCancel();
        base.HideUI();
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        self = null;
    }
}
