/*
 * Shows the failure panel one second after AO_Tools.OverSet runs, unless the win panel is already
 * visible; the OK button exits the game.
 */
using UnityEngine;

public class AO_FailUI : MonoBehaviour
{
    private const string TAG = "AO_FailUI ";

    public static AO_FailUI self;

    private GameObject btn_ok;

    void Awake()
    {
        self = this;
        btn_ok = transform.FindChild("UI_btn").gameObject;
        AO_Tools.AddClick(btn_ok, OnClick);
    }

	public static void ShowUI()
	{
		if(AO_WinUI.self.gameObject.activeSelf) return;
		AO_Tools.OverSet();
		self.Invoke ("ActiveGameObject", 1);
	}
    private void OnClick(GameObject go)
    {
        if (go == btn_ok)
        {
            AO_GameMain.ExitAO_Game();
        }
    }

	private void ActiveGameObject()
	{
		this.gameObject.SetActive(true);
	}
}
