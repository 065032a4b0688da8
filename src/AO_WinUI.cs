using UnityEngine;

/// <summary>
/// Custom cleared: stars from the gun health left, the score, and the way back to the lobby. The
/// best stars and the highest custom passed are kept in AO_Param.
/// </summary>
public class AO_WinUI : MonoBehaviour
{
    private const string TAG = "AO_WinUI ";

    public static AO_WinUI self;

    private GameObject btn_ok;
    private UILabel lab_score;
    private GameObject[] starArr = new GameObject[3];

    void Awake()
    {
        self = this;
        btn_ok = transform.FindChild("UI_btn").gameObject;
        lab_score = transform.FindChild("lab_score").GetComponent<UILabel>();
        for (int i = 0; i < starArr.Length; i++)
        {
            starArr[i] = transform.FindChild("star_" + (i + 1)).gameObject;
        }
        AO_Tools.AddClick(btn_ok, OnClick);
    }

    public static void ShowUI()
    {
        // The fail screen may already be up when the last fish dies on the same frame.
        if (AO_FailUI.self != null && AO_FailUI.self.gameObject.activeSelf) return;
        AO_Tools.OverSet();

        int starCount = AO_Param.GetPassCustomStarCount();
        AO_Custom.curCustom.tempStarCount = starCount;
        if (starCount > AO_Custom.curCustom.starCount)
        {
            AO_Custom.curCustom.starCount = starCount;
        }
        while (AO_Param.customStarList.Count <= AO_Custom.customIndex)
        {
            AO_Param.customStarList.Add(0);
        }
        AO_Param.customStarList[AO_Custom.customIndex] = AO_Custom.curCustom.starCount;
        if (AO_Custom.curCustom.customNum > AO_Param.passMaxCustomNum)
        {
            AO_Param.passMaxCustomNum = AO_Custom.curCustom.customNum;
        }

        for (int i = 0; i < self.starArr.Length; i++)
        {
            self.starArr[i].SetActive(i < starCount);
        }
        self.lab_score.text = AO_GameMain.self.customScore.ToString();
        self.gameObject.SetActive(true);
    }

    private void OnClick(GameObject go)
    {
        if (go == btn_ok)
        {
            AO_GameMain.ExitAO_Game();
        }
    }
}
