/*
 * Plays a big-win banner. ShowUI passes an amount to ShowPanel, which ignores amounts below 60000
 * and schedules ShowPanelDelay one second later. ShowPanelDelay shows the panel with sound,
 * animation and effect, then AddMoney counts the label up to the amount and schedules HidePanel
 * two seconds after it gets there. HidePanel starts the exit animation, and Update deactivates the
 * panel once that stops. Update also copies the texture's draw-call render queue to two particle
 * materials once per showing.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;
using PokerCommon.Music;
using PokerCommon.Util;
/// <summary>
/// 暴富界面
/// </summary>
public class UI_BaoFuPanel : BY_BasePanel
{
	private const string TAG = "UI_BaoFuPanel ";

	public static UI_BaoFuPanel self = null;

	public UILabel	money_num_lab;
	public UITexture baofu_texture;

	private Animation baofu_anim;
	private GameObject eff_baofu;

	private int m_iShowMoney;
	private int m_iRealMoneyNum;
	private int m_iAddMoneyOnce;

	private bool m_bIsShowOver;
	private int m_iShowOverTime;

	private bool m_bAlreadyAdjustQue;

	public UITexture tex_3;

	public override void Awake ()
	{
		self = this;
		base.Awake ();
		// The effect is parented to the panel at zero offset and unit scale on the UI_Info layer,
		// so it moves and hides with the panel.
		eff_baofu = Instantiate(AssetUtil.GetAsset(0, "Game/uieffect/prefab/eff_baofu")) as GameObject;
		BY_GameObjectUtil.SetLayer(eff_baofu.transform,"UI_Info");
		eff_baofu.transform.parent = transform;
		eff_baofu.transform.localPosition = Vector3.zero;
		eff_baofu.transform.localScale = Vector3.one;
		tex_3 = transform.FindChild("baofu_texture/3").GetComponent<UITexture>();
		LabReadMoreFormLib();
		eff_baofu.SetActive(true);
	}

	public override void HideUI ()
	{
		base.HideUI ();
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 摧毁面板（当只打开两个面板时，只存在一个面板时调用）
	/// </summary>
	public override void DestroyUI ()
	{
		base.DestroyUI();
		self = null;
	}
	/// <summary>
	/// 显示此面板
	/// </summary>
	public override void ShowUI (object objEx)
	{
		base.ShowUI (objEx);
		// The panel stays hidden until ShowPanelDelay runs; a null argument shows nothing.
		gameObject.SetActive(false);
		baofu_anim =  baofu_texture.GetComponent<Animation>();
		if(objEx!=null)
		{
			baofu_texture.transform.localScale = Vector3.one;
			ShowPanel((int)objEx);	
		}
	}
	/// <summary>
	/// 显示暴富界面
	/// </summary>
	private void ShowPanel (int iMoneyNum)
	{
		if(iMoneyNum < 60000)
		{
			return;
		}
		m_iShowMoney = 0;
		m_iRealMoneyNum = iMoneyNum;
		// The count takes about 200 steps: 60000 gives 300 a step, 60100 also gives 300, and
		// AddMoney clamps the last step to the exact amount.
		m_iAddMoneyOnce = m_iRealMoneyNum/200;
		if(m_iAddMoneyOnce < 1)
		{
			m_iAddMoneyOnce = 1;
		}
		// Cancelling first keeps only the latest request when ShowPanel is called again within the
		// delay.
		CancelInvoke("ShowPanelDelay");
		Invoke("ShowPanelDelay",1);
	}
	/// <summary>
	/// 显示暴富界面
	/// </summary>
	private void ShowPanelDelay ()
	{
		gameObject.SetActive(true);
	
		m_bIsShowOver = false;
		
		MusicManage.PlayMusicByNum("by_fight_rich");
		baofu_anim.Play("eff_baoji");
		
		eff_baofu.SetActive(true);

		money_num_lab.text = m_iShowMoney.ToString();
		CancelInvoke("AddMoney");
		InvokeRepeating("AddMoney",0.3f,0.001f);
	}
	/// <summary>
	/// 增加金钱数
	/// </summary>
	private void AddMoney()
	{		
		if(m_iShowMoney < m_iRealMoneyNum)
		{
			m_iShowMoney +=m_iAddMoneyOnce;
			if(m_iShowMoney > m_iRealMoneyNum)
			{
				m_iShowMoney = m_iRealMoneyNum;
			}
			money_num_lab.text = m_iShowMoney.ToString();
		}
		else
		{
			money_num_lab.text = m_iRealMoneyNum.ToString();
			CancelInvoke("AddMoney");
			CancelInvoke("HidePanel");
			Invoke("HidePanel",2);
		}
	}

	void HidePanel()
	{
		baofu_anim.Play("BY_UI_xiaoshi");
		
		m_bIsShowOver = true;
		m_iShowOverTime = 0;
	}

	void Update()
	{
		if(!gameObject.activeSelf)
		{
			return;
		}
		
		if(m_bIsShowOver)
		{

			// Counts Update frames after HidePanel; the effect is switched off on the tenth.
			m_iShowOverTime ++;
			if(m_iShowOverTime == 10)
			{
				eff_baofu.SetActive(false);
			}
			
			
			if(!baofu_texture.GetComponent<Animation>().isPlaying)
			{
				gameObject.SetActive(false);
				// Cleared so the render queue is copied again on the next showing.
				m_bAlreadyAdjustQue = false;
			}
			
		}
		
		if(baofu_texture.drawCall != null && !m_bAlreadyAdjustQue)
		{
			// Runs once the texture has a draw call; both particle renderers take its queue so
			// they draw in the same order as the texture.
			ParticleSystem temp_eff = eff_baofu.transform.Find("baokai_dian").gameObject.GetComponent<ParticleSystem>();
			temp_eff.GetComponent<Renderer>().material.renderQueue = baofu_texture.drawCall.renderQueue;
			temp_eff = eff_baofu.transform.Find("lizi1").gameObject.GetComponent<ParticleSystem>();
			temp_eff.GetComponent<Renderer>().sharedMaterial.renderQueue  = baofu_texture.drawCall.renderQueue;
			
			m_bAlreadyAdjustQue = true;
		}
	}
	
	private void LabReadMoreFormLib()
	{
		if(!isReadFromLib)
		{
			return;
		}

		PicLib.SetUITextureByName(tex_3 , "by_fight_rich_title" , true);
	}
}
