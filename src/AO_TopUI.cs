using UnityEngine;
using Happy_BuYu.Game;

/// <summary>
/// Top bar of the AdvanceOn game: custom number, score and bullets left, the pause button, and
/// the bullet budget of the custom.
/// </summary>
public class AO_TopUI : MonoBehaviour
{
    private const string TAG = "AO_TopUI ";

    public static AO_TopUI self;

    private GameObject btn_pause;
    private UILabel lab_custom;
    private UILabel lab_score;
    private UILabel lab_bullet;

    /// <summary>
    /// 本关已发射的子弹
    /// </summary>
    public int usedBulletCount = 0;

    void Awake()
    {
        self = this;
        btn_pause = transform.FindChild("btn_pause").gameObject;
        lab_custom = transform.FindChild("lab_custom").GetComponent<UILabel>();
        lab_score = transform.FindChild("lab_score").GetComponent<UILabel>();
        lab_bullet = transform.FindChild("lab_bullet").GetComponent<UILabel>();
        AO_Tools.AddClick(btn_pause, OnClick);
    }

    void OnDestroy()
    {
        if (self == this)
        {
            self = null;
        }
    }

    void Update()
    {
        if (AO_GameMain.self == null || AO_Custom.curCustom == null)
        {
            return;
        }
        lab_custom.text = AO_Custom.curCustom.customNum.ToString();
        lab_score.text = AO_GameMain.self.customScore.ToString();
        int max = AO_Custom.curCustom.GetMaxBulletCount();
        lab_bullet.text = max <= 0 ? "∞" : (max - usedBulletCount).ToString();
    }

    /// <summary>
    /// Spends one volley; false once the custom's budget is used up. A budget of 0 or less is
    /// unlimited.
    /// </summary>
    public bool CheckAndReduceBullet()
    {
        int max = AO_Custom.curCustom.GetMaxBulletCount();
        if (max <= 0)
        {
            return true;
        }
        if (usedBulletCount >= max)
        {
            return false;
        }
        usedBulletCount++;
        return true;
    }

    public bool IsBulletUsedUp()
    {
        int max = AO_Custom.curCustom.GetMaxBulletCount();
        return max > 0 && usedBulletCount >= max;
    }

    /// <summary>
    /// 退出确认
    /// </summary>
    public void ExitGame_Alert()
    {
        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_030"), null, AO_GameMain.ExitAO_Game, true);
    }

    private void OnClick(GameObject go)
    {
        if (go == btn_pause)
        {
            // UI_GamePause's close button resumes time and the skill timers.
            Time.timeScale = 0;
            AO_BottomUI.self.PauseSkillTime(true);
            UI_GamePause.self.gameObject.SetActive(true);
        }
    }
}
