/*
 * Shows the special guns as rows cloned from a hidden "gunInfo" template inside a grid. Each row
 * is locked or unlocked by the player's VIP level, and the equipped gun is marked. Three parallel
 * lists, filled in row order by Init, tie each row index to its button, lock sprite and gun id for
 * UpdateLevelData and OnClick. ShowUI builds the rows only when passed true, and hides the panel
 * otherwise. An unlocked click asks the player node to change guns; a locked click opens the VIP
 * UI.
 */
using System.Collections.Generic;
using PokerCommon.Model;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.Util;
using PokerUtil;
using PokerCommon.Music;
using UnityEngine;

public class UI_EquipmentGunSkinPanel : BY_BasePanel
{
    private const string TAG = "UI_EquipmentGunSkinPanel";
    /// <summary>滑动到最右边坐标</summary>
    public const int m_iScrollMax = 0;

    public static UI_EquipmentGunSkinPanel self = null;
    /// <summary>关闭按钮</summary>
    public UIButton close_btn;
    public UIPanel gunShowPanel;
    public UIGrid gunGrid;
    public UITexture collision;

    /// <summary>
    /// These three lists share one index: entry i in each belongs to the i-th row shown.
    /// </summary>
    private List<UIButton> m_listConfirmBtn = new List<UIButton>();
    private List<GameObject> m_listGunLockSpr = new List<GameObject>();
    private List<int> m_listGunID = new List<int>();
    private GameObject gunInfo;
    /// <summary>
    /// Selected by shown-row index, so row i gets vip_sprNameArr[i].
    /// </summary>
    private string[] vip_sprNameArr = {"gun_vip_0","gun_vip_1","gun_vip_2","gun_vip_3","gun_vip_4","gun_vip_5",
                                    "gun_vip_6","gun_vip_7","gun_vip_7","gun_vip_9"};


    private BY_GamePlayerNode playerNode = null;

    public override void Awake()
    {
        self = this;
        base.Awake();
    }

    public override void HideUI()
    {
        base.HideUI();
        gameObject.SetActive (false);
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        // Reached by name through PlayUIOpenVClose(1, "Close") when the closing animation ends.
        UIManager.DestroyUI("5006");
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        self = null;
    }

    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        LabReadMoreFormLib();
        // objEx must be a boxed bool; true builds the panel and anything else hides it.
        if (objEx != null && (bool)objEx)
        {
            PlayUIOpenVClose(0, null);
            // The template is hidden so that only the activated clones appear in the grid.
            gunInfo = TransforUtil.GetBone("gunInfo", gunGrid.transform).gameObject;
            gunInfo.SetActive(false);
            playerNode = GDUtil.myPlay as BY_GamePlayerNode;
            Init();
        }else{
            HideUI();
        }
    }

    public void Init()
    {
        int i = 0;
        // Rows follow the dictionary's enumeration order, and i counts only rows actually added.
        foreach(KeyValuePair<int, SpecialGunAttribute> pair1 in BY_SpecialGunProfiles.m_dicSpecialGunAttri)
        {
            SpecialGunAttribute it = pair1.Value;
            GameObject itm = Instantiate(gunInfo);
            if (null == itm || it == null)
            {
                return;
            }
            // Used to hide the arrow on one row; for example 10 entries give len 7, so the eighth
            // shown row loses its arrow.
            int len = BY_SpecialGunProfiles.m_dicSpecialGunAttri.Count - 3;
            if (it.m_iGunType >= (int)enumSperialGun.Gun_1401)
            {
                // Gun types at or above Gun_1401 are skipped without advancing i, so no gaps form
                // in the parallel lists.
                continue;
            }
            itm.SetActive(true);
            itm.name = "speGun_" + pair1.Key;
            UISprite vipLev = TransforUtil.GetBone("gun_name_spr", itm.transform).GetComponent<UISprite>();
            GameTools.SetPicUISprite(vipLev, vip_sprNameArr[i]);
            Transform gunObj = TransforUtil.GetBone("gun_obj", itm.transform);
            gunObj.Find("gun_tex").gameObject.GetComponent<UITexture>().mainTexture = (Texture)AssetUtil.GetAsset(0, "Common/texture/qp_gun_" + it.m_iGunType);
            m_listGunLockSpr.Add(TransforUtil.GetBone("lock_spr", gunObj).gameObject);
            m_listConfirmBtn.Add(TransforUtil.GetBone("op_btn", itm.transform).gameObject.GetComponent<UIButton>());
            m_listGunID.Add(it.m_iGunType);
            AddClick(m_listConfirmBtn[i].gameObject);
            AddClick(TransforUtil.GetBone("gun_bg_spr", itm.transform).gameObject);
            itm.transform.parent = gunGrid.transform;
            itm.transform.localScale = new Vector3(1,1,1);
            if (i == len)
            {
                itm.transform.FindChild("spr_arrow").gameObject.SetActive(false);
            }
            i++;
        }
        // The grid re-sorts its children, named "speGun_" plus key, and repositions them on its
        // next update.
        gunGrid.sorted = true;
        gunGrid.repositionNow = true;
        UpdateLevelData();
    }

    /// <summary>
    /// 更新Vip数据
    /// </summary>
    private void UpdateLevelData()
    {
        // The equipped gun is read from the first equipment slot's prop id.
        int id = playerNode.m_equipmentWeapons[0].sPropID;
        int index = 0;
        for (int i = 0; i < m_listConfirmBtn.Count; i++ )
        {
            UILabel lab_op = m_listConfirmBtn[i].transform.FindChild("lab_op_libpub").GetComponent<UILabel>();
            UISprite eqpSpr = m_listConfirmBtn[i].transform.parent.FindChild("haveEquip_spr").GetComponent<UISprite>();
            // Row i unlocks when i is at most the VIP level, so row 0 is open at VIP 0 and VIP 3
            // opens rows 0 to 3.
            if (i <= playerNode.m_iVipLev)
            {//可解锁
                m_listConfirmBtn[i].gameObject.SetActive(true);
                lab_op.text = TextLib.GetText("button_text_015");
                eqpSpr.gameObject.SetActive(false);
                m_listGunLockSpr[i].SetActive(false);
                // The equipped row hides its button and shows the equipped sprite; its index sets
                // the scroll target.
                if (id == m_listGunID[i])
                {
                    m_listConfirmBtn[i].gameObject.SetActive(false);
                    GameTools.SetPicUISprite(eqpSpr, "by_unlock_equ");
                    eqpSpr.gameObject.SetActive(true);
                    index = i;
                }
            }
            else
            {
                m_listConfirmBtn[i].gameObject.SetActive(true);
                lab_op.text = TextLib.GetText("button_text_014");
                eqpSpr.gameObject.SetActive(false);
                m_listGunLockSpr[i].SetActive(true);
            }
            
        }
        Vector3 targetPos = Vector3.zero;
        // Rows 0 to 3 scroll the panel to x=35 and later rows to x=-625, so the equipped gun is in
        // view.
        if (index < 4)
        {
            targetPos.x = 35;
        }
        else
        {
            targetPos.x = -625;
        }
        // Moves the target by 1 when the panel is already there, so SpringPanel still runs its
        // move.
        if (targetPos.x == gunShowPanel.transform.localPosition.x)
        {//如果不进行更改，强制瞬移的位置处理
            targetPos.x = targetPos.x + 1;
        }
        SpringPanel.Begin(gunShowPanel.gameObject, targetPos, 100);
    }

    /// <summary>
    /// Gets the click.
    /// </summary>
    protected override void OnClick(GameObject go)
    {
        if (go == close_btn.gameObject)
        {
            PlayUIOpenVClose(1, "Close");
            return;
        }
        // Clicks on the collision texture are ignored.
        if (go == collision.gameObject)
        {
            return;
        }
        for (int i = 0; i < m_listConfirmBtn.Count; i++)
        {
            if (go == m_listConfirmBtn[i].gameObject)
            {
                // Uses the same VIP rule as UpdateLevelData. A failed ChangeGunReq is only logged,
                // and the sound and close still follow.
                if (playerNode.m_iVipLev >= i)
                {
                    if (!playerNode.ChangeGunReq(m_listGunID[i]))
                    {
                        Debug.Log("Get weapon error!");
                    }
                    MusicManage.PlayMusicByNum("gunchange");
                    PlayUIOpenVClose(1, "Close");
                }
                else
                {
                    // Locked rows open the VIP UI instead of equipping the gun.
                    UIManager.OpenUI("132", UI_Vip.openByUIButtom, 0);
                }
                return;
            }
        }
    }

    public UISprite spr_Title_libpic;
    public UILabel lab_op_libpub;

    private void LabReadMoreFormLib()
    {
        if (isReadFromLib)
        {
            GameTools.SetPicUISprite(spr_Title_libpic, "by_unlock_title");
            lab_op_libpub.text = TextLib.GetText("button_text_014");
        }
    }
}
