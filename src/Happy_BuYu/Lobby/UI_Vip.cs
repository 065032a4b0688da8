/*
 * Shows the VIP panel: a horizontal strip of seven cannon models, one per VIP level, plus the
 * player's progress toward the next level. ShowUI finds each cannon's tweens, materials and lock
 * sprite under the transform, then reads the total infull count. That count comes from the lobby
 * or in-game player node, depending on game state, and the static m_iBeforeTotalInfull and
 * m_iAfterTotalInfull can override it. From that total it derives curVipLv, centres the strip on
 * that level and calls MoveFinish to apply the selection look. Arrow clicks or a drag call
 * MoveGun, which tweens all cannons and sets isMove until the Invoke'd MoveFinish runs; input that
 * changes selection is ignored while isMove is set. Closing or charging resets both static
 * overrides to -1.
 */
using System;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Music;
using PokerCommon.Util;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
    internal class UI_Vip : BY_BasePanel
    {
        /// <summary>
        /// Registers the static self reference before the base setup runs, so other code can reach
        /// the open panel.
        /// </summary>
        public override void Awake()
        {
            UI_Vip.self = this;
            base.Awake();
        }

        public override void HideUI()
        {
            base.HideUI();
            // Pairs with Enter_FullScreenUI_Hide in ShowUI, restoring whatever full-screen UI was
            // hidden when the panel opened.
            MyRoot.Exit_FullScreenUI_Show();
            base.gameObject.SetActive(false);
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            MyRoot.Exit_FullScreenUI_Show();
            // Clears the static reference so it does not point at a destroyed panel.
            UI_Vip.self = null;
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            Sdk.Tools.SetUICloseBtnBoxCollider(this.btn_close);
            this.LabReadMoreFormLib();
            this.isAtLobby = (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Lobby);
            this.tm_Rvip = base.transform.FindChild("6/shengji/tm_Rvip").gameObject;
            this.shuoming = base.transform.FindChild("shuoming").gameObject;
            // The arrays hold seven entries, so this loop walks cannon slots 0 to 6, and child
            // names must follow the cannon_N, cannon_gunN and cannon_BaseN pattern.
            for (int i = 0; i < this.gunObjArr.Length; i++)
            {
                this.gunObjArr[i] = base.transform.FindChild("cannon_all/cannon_" + i).gameObject;
                this.tweemPosArr[i] = this.gunObjArr[i].GetComponent<TweenPosition>();
                this.tweemPosArr[i].duration = 0.6f;
                this.tweemPosArr[i].enabled = false;
                // selectGun here still holds the value from the previous show (0 the first time);
                // MoveFinish at the end of ShowUI reapplies the look for the real selection.
                bool isSelect = i == this.selectGun;
                Transform gunTm = this.gunObjArr[i].transform.FindChild("cannon_gun" + i);
                this.tweemPotArr[i] = gunTm.GetComponent<TweenRotation>();
                this.tweemPotArr[i].enabled = isSelect;
                MeshRenderer[] componentsInChildren = gunTm.GetComponentsInChildren<MeshRenderer>();
                // Only the first MeshRenderer's material under each gun and base is dimmed or
                // brightened by SetMaterial.
                this.gunMtArr[i] = componentsInChildren[0].material;
                this.SetMaterial(this.gunMtArr[i], isSelect);
                Transform baseTm = this.gunObjArr[i].transform.FindChild("cannon_Base" + i);
                componentsInChildren = baseTm.GetComponentsInChildren<MeshRenderer>();
                this.seatMtArr[i] = componentsInChildren[0].material;
                this.SetMaterial(this.seatMtArr[i], isSelect);
                Vector3 localPosition;
                // Each gun sits 315 units right of the previous one, so slot 2 is at -645 + 630 =
                // -15; bases use -656 as their start.
                localPosition.x = -645f + this.spaceX * i;
                localPosition.y = 0f;
                localPosition.z = -500f;
                gunTm.localPosition = localPosition;
                localPosition.x = -656f + this.spaceX * i;
                localPosition.y = 0f;
                localPosition.z = 0f;
                baseTm.localPosition = localPosition;
                // Captures the resting rotation so MoveFinish can snap a deselected gun back after
                // its spin tween stops.
                this.vAngleArr[i] = gunTm.localEulerAngles;
                this.spr_lockArr[i] = PokerUtil.TransforUtil.GetBone("suo" + i, baseTm).GetComponent<UISprite>();
            }
            this.by_gz_btn_xp_L.gameObject.SetActive(false);
            this.by_gz_btn_xp_R.gameObject.SetActive(false);
            // In the lobby the display starts from 0, and charging is routed to the lobby
            // mediator; in game both counts come from the game player node, and charging goes to
            // UI_PayWait.
            if (this.isAtLobby)
            {
                this.lobbyPlayerNode = (GDUtil.myPlay as BY_LbPlayerNode);
                this.m_iTotalInfullNum = this.lobbyPlayerNode.m_iTotalInfullNum;
                this.m_iInfullNumShow = 0;
                this.OnInfullFunc = new MessageCallBack(BY_LbMainMediator.Instance.OnVipInfull);
            }
            else
            {
                this.gamePlayerNode = (GDUtil.myPlay as Happy_BuYu.Game.BY_GamePlayerNode);
                this.m_iTotalInfullNum = this.gamePlayerNode.m_iInfullCount;
                this.m_iInfullNumShow = this.gamePlayerNode.m_iInfullCount;
                this.OnInfullFunc = new MessageCallBack(UI_PayWait.VipInfull);
            }
            // When not null, objEx must be a boxed int or this unboxing cast throws; only an
            // in-game open for a VIP level-up makes closing call UseNewGun.
            if (!this.isAtLobby && objEx != null && (int) objEx == UI_Vip.openByVipLevUp)
            {
                this.OnCloseFunc = new MessageCallBack(UI_PayWait.UseNewGun);
            }
            else
            {
                this.OnCloseFunc = null;
            }
            // A value of -1 means no override; non-negative statics replace the totals read from
            // the player node.
            if (UI_Vip.m_iBeforeTotalInfull >= 0)
            {
                this.m_iInfullNumShow = UI_Vip.m_iBeforeTotalInfull;
            }
            if (UI_Vip.m_iAfterTotalInfull >= 0)
            {
                this.m_iTotalInfullNum = UI_Vip.m_iAfterTotalInfull;
            }
            // curVipLv must be set before UpdateVipLevel, which reads the field rather than its
            // argument.
            this.curVipLv = BY_VipProfiles.GetVipLevel(this.m_iTotalInfullNum);
            this.UpdateVipLevel(this.m_iTotalInfullNum);
            this.selectGun = this.curVipLv;
            // Clamps the selection to the last configured VIP attribute so indexing
            // m_lisVipAttribute in ShowGunInfo stays in range.
            if (this.selectGun >= BY_VipProfiles.m_lisVipAttribute.Count)
            {
                this.selectGun = BY_VipProfiles.m_lisVipAttribute.Count - 1;
            }
            Vector3 vector;
            vector.y = this.gunObjArr[0].transform.localPosition.y;
            vector.z = this.gunObjArr[0].transform.localPosition.z;
            // The strip offset that centres slot N is 648 - 315 * N; for N = 2 that is 18, and all
            // cannon roots share that same position.
            vector.x = this.startX - this.spaceX * (float)this.selectGun;
            Vector3 localPosition2;
            for (int j = 0; j < this.gunObjArr.Length; j++)
            {
                localPosition2 = vector;
                this.gunObjArr[j].transform.localPosition = localPosition2;
            }
            this.MoveFinish();
            this.ShowGunInfo();
            // Arrows show only when a neighbour exists: right for slots below 6, left for slots
            // above 0.
            this.by_gz_btn_xp_R.gameObject.SetActive(this.selectGun < 6);
            this.by_gz_btn_xp_L.gameObject.SetActive(this.selectGun > 0);
            MyRoot.Enter_FullScreenUI_Hide();
            base.gameObject.SetActive(true);
        }

        /// <summary>
        /// Selected models get _BlackValue 1 and all others 0.4, so unselected cannons look dimmed.
        /// </summary>
        private void SetMaterial(Material material, bool isSelect)
        {
            material.SetFloat("_BlackValue", isSelect ? 1f : 0.4f);
        }

        /// <summary>
        /// Type 0 selects the previous gun and moves the strip +315; any other value selects the
        /// next gun and moves it -315. Both cases leave without change at the ends of the 0 to 6
        /// range.
        /// </summary>
        private void MoveGun(int type)
        {
            Vector3 vector;
            vector.y = this.gunObjArr[0].transform.localPosition.y;
            vector.z = this.gunObjArr[0].transform.localPosition.z;
            vector.x = this.startX - this.spaceX * (float)this.selectGun;
            Vector3 vector2 = vector;
            if (type != 0)
            {
                // Right Arrow
                if (this.selectGun >= 6)
                {
                    return;
                }
                this.selectGun++;
                vector2.x = vector.x - this.spaceX;
            }
            else
            {
                // Left Arrow
                if (this.selectGun <= 0)
                {
                    return;
                }
                this.selectGun--;
                vector2.x = vector.x + this.spaceX;
            }
            // isMove blocks drag, press and non-close clicks until MoveFinish clears it.
            this.isMove = true;
            for (int i = 0; i < this.tweemPosArr.Length; i++)
            {
                this.tweemPosArr[i].from = vector;
                this.tweemPosArr[i].to = vector2;
                // Every cannon gets the same from and to values, so the whole strip slides
                // together.
                this.tweemPosArr[i].ResetToBeginning();
                this.tweemPosArr[i].enabled = true;
            }
            this.shuoming.SetActive(false);
            // MoveFinish runs by name after the tween's 0.6 second duration, ending the move
            // state.
            base.Invoke("MoveFinish", this.tweemPosArr[0].duration);
            this.by_gz_btn_xp_R.gameObject.SetActive(this.selectGun < 6);
            this.by_gz_btn_xp_L.gameObject.SetActive(this.selectGun > 0);
        }

        /// <summary>
        /// Applies the selection state once no tween is running: only the selected gun spins and is
        /// fully bright, and every other gun is reset to its captured angle.
        /// </summary>
        private void MoveFinish()
        {
            this.isMove = false;
            for (int i = 0; i < this.tweemPosArr.Length; i++)
            {
                this.tweemPosArr[i].enabled = false;
                bool isSelect = i == this.selectGun;
                this.tweemPotArr[i].enabled = isSelect;
                this.SetMaterial(this.gunMtArr[i], isSelect);
                this.SetMaterial(this.seatMtArr[i], isSelect);
                if (!isSelect)
                {
                    this.tweemPotArr[i].transform.localEulerAngles = this.vAngleArr[i];
                }
                // Locks show on slots at or above the current VIP level; with curVipLv 3, slots 0
                // to 2 are unlocked and slots 3 to 6 are locked.
                this.spr_lockArr[i].gameObject.SetActive(i >= this.curVipLv);
                if (isSelect)
                {
                    // The selected slot's lock is drawn white and the others in the grey
                    // lockColor.
                    this.spr_lockArr[i].color = Color.white;
                }
                else
                {
                    this.spr_lockArr[i].color = this.lockColor;
                }
            }
            this.ShowGunInfo();
        }

        private void ShowGunInfo()
        {
            this.shuoming.SetActive(true);
            // The name sprite and the attribute list are both indexed by the 0-based selectGun,
            // while the level label shows selectGun + 1.
            GameTools.SetPicUISprite(this.spr_top_name, this.vip_sprNameArr[this.selectGun], true);
            VipAttribute vipAttribute = BY_VipProfiles.m_lisVipAttribute[this.selectGun];
            this.lab_vipinfo.text = TextLib.GetText(vipAttribute.szPrivilegeDes) + "\n" + TextLib.GetText("alert_586", new object[]
            {
                vipAttribute.iChargeNum
            }) + "\n" + TextLib.GetText("alert_585");
            this.lab_viplv.text = (this.selectGun + 1).ToString();
        }

        protected override void OnDrag(GameObject go, Vector2 delta)
        {
            // When the pointer has moved 10 or more pixels right of the press point, the previous
            // gun is selected; 10 or more left selects the next one.
            CPrint.printString("UI_Vip OnDrag" + go.name);
            if (go == this.lab_boxCollider.gameObject && !this.isMove)
            {
                // rememberX is set only on press or click, so a drag still held past 10 pixels
                // when a move ends triggers another move.
                if (Input.mousePosition.x - this.rememberX >= 10f)
                {
                    this.MoveGun(0);
                }
                else if (Input.mousePosition.x - this.rememberX <= -10f)
                {
                    this.MoveGun(1);
                }
            }
        }

        protected override void OnPress(GameObject go, bool state)
        {
            CPrint.printString("UI_Vip OnPress" + go.name);
            if (go == this.lab_boxCollider.gameObject && !this.isMove)
            {
                this.rememberX = Input.mousePosition.x;
            }
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString("UI_Vip click" + go.name);
            // Close is handled before the isMove check, so the panel can close mid-tween;
            // OnCloseFunc is cleared so it fires at most once.
            if (go == this.btn_close.gameObject)
            {
                if (this.OnCloseFunc != null)
                {
                    this.OnCloseFunc();
                    this.OnCloseFunc = null;
                }
                UI_Vip.m_iBeforeTotalInfull = -1;
                UI_Vip.m_iAfterTotalInfull = -1;
                base.PlayUIOpenVClose(1, "Close");
            }
            if (this.isMove)
            {
                return;
            }
            // Charging calls the infull callback chosen in ShowUI, plays a sound, clears the
            // static overrides and destroys the panel.
            if (go == this.charge_btn.gameObject)
            {
                if (this.OnInfullFunc != null)
                {
                    this.OnInfullFunc();
                }
                MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
                UI_Vip.m_iBeforeTotalInfull = -1;
                UI_Vip.m_iAfterTotalInfull = -1;
                UIManager.DestroyUI("132");
            }
            else if (go == this.lab_boxCollider.gameObject)
            {
                this.rememberX = Input.mousePosition.x;
            }
            else if (go == this.by_gz_btn_xp_L.gameObject)
            {
                this.MoveGun(0);
            }
            else if (go == this.by_gz_btn_xp_R.gameObject)
            {
                this.MoveGun(1);
            }
        }

        public void Close()
        {
            UIManager.DestroyUI("132");
        }

        /// <summary>
        /// Fills the bottom progress area from curVipLv and the total; at the top level it shows
        /// total/total and a full bar instead of the next-level target.
        /// </summary>
        private void UpdateVipLevel(int iTotalInfullNum)
        {
            this.m_iTotalInfullNum = iTotalInfullNum;
            int curVipLevel = this.curVipLv;
            this.lab_b_viplv_L.text = curVipLevel.ToString();
            if (BY_VipProfiles.GetIsMaxVipLev(curVipLevel))
            {
                this.max_spr.gameObject.SetActive(true);
                this.vip_max_lab.gameObject.SetActive(true);
                this.tm_Rvip.SetActive(false);
                this.lab_b_exp.text = this.m_iTotalInfullNum + "/" + this.m_iTotalInfullNum;
                this.spr_vip_bar.fillAmount = 1f;
                this.next_vipBNeedRMB_lab.gameObject.SetActive(false);
                this.lab_score_libtext.gameObject.SetActive(false);
            }
            else
            {
                this.next_vipBNeedRMB_lab.gameObject.SetActive(true);
                this.lab_score_libtext.gameObject.SetActive(true);
                this.max_spr.gameObject.SetActive(false);
                this.vip_max_lab.gameObject.SetActive(false);
                this.tm_Rvip.SetActive(true);
                int chargeNum = BY_VipProfiles.GetChargeNum(curVipLevel + 1);
                this.lab_b_viplv_R.text = (curVipLevel + 1).ToString();
                // Remaining amount is the next level's charge number minus the total, for example
                // 1000 - 300 = 700.
                this.next_vipBNeedRMB_lab.text = (chargeNum - this.m_iTotalInfullNum).ToString();
                this.lab_b_exp.text = this.m_iTotalInfullNum + "/" + chargeNum;
                float num = 0f;
                // Guarding on a positive total leaves the ratio 0 when the total is 0; for 300 of
                // 1000 the ratio is 0.3.
                if (this.m_iTotalInfullNum > 0)
                {
                    num = (float) this.m_iTotalInfullNum / (float) chargeNum;
                }
                if (this.m_iTotalInfullNum == 0)
                {
                    this.spr_vip_bar.gameObject.SetActive(false);
                }
                else
                {
                    this.spr_vip_bar.gameObject.SetActive(true);
                }
                // The bar never fills below 5%, so 20 of 1000 (0.02) still shows 0.05; at a total
                // of 0 the bar is hidden instead.
                if (num < 0.05f)
                {
                    this.spr_vip_bar.fillAmount = 0.05f;
                }
                else
                {
                    this.spr_vip_bar.fillAmount = num;
                }
            }
        }

        /// <summary>
        /// Runs only when isReadFromLib is set, replacing the panel's sprites and texts with
        /// library assets and text keys.
        /// </summary>
        private void LabReadMoreFormLib()
        {
            if (!BY_BasePanel.isReadFromLib)
            {
                return;
            }
            GameTools.SetPicUISprite(this.Spr_vip, "by_gz_icon_gz", true);
            GameTools.SetPicUISprite(this.Spr_Lvip, "by_gz_icon_gz", true);
            GameTools.SetPicUISprite(this.Spr_Rvip, "by_gz_icon_gz", true);
            GameTools.SetPicUISprite(this.max_spr, "cz_ui_7", true);
            GameTools.SetPicUISprite(this.spr_font_libpic, "by_gz_cz_btn_cz", true);
            this.vip_max_lab.text = TextLib.GetText("alert_526");
            this.lab_score_libtext.text = TextLib.GetText("alert_584");
        }

        private const string TAG = "UI_Vip ";

        public const string RECEIVE_VIP_GUN = "receiveVipGun";

        public const int m_iScrollMax = 0;

        public static UI_Vip self;

        public UIButton by_gz_btn_xp_L;

        public UIButton by_gz_btn_xp_R;

        public UIButton btn_close;

        public UISprite spr_top_name;

        public UILabel lab_vipinfo;

        public UILabel lab_viplv;

        public UISprite spr_vip_bar;

        public UILabel lab_b_viplv_L;

        public UILabel lab_b_viplv_R;

        public UILabel lab_b_exp;

        public UILabel vip_max_lab;

        public GameObject tm_Rvip;

        public UILabel next_vipBNeedRMB_lab;

        public UIButton charge_btn;

        public UISprite max_spr;

        private MessageCallBack OnInfullFunc;

        public int m_iScrollMini = -600;

        public UILabel lab_boxCollider;

        private float rememberX;

        /// <summary>
        /// All per-cannon arrays are sized 7 and indexed by slot, matching the 0 to 6 bounds used
        /// by MoveGun and the arrow visibility checks.
        /// </summary>
        private GameObject[] gunObjArr = new GameObject[7];

        private TweenPosition[] tweemPosArr = new TweenPosition[7];

        private TweenRotation[] tweemPotArr = new TweenRotation[7];

        private Material[] gunMtArr = new Material[7];

        private Material[] seatMtArr = new Material[7];

        private UISprite[] spr_lockArr = new UISprite[7];

        /// <summary>
        /// startX and spaceX together give the strip offset that centres a slot, as used in ShowUI
        /// and MoveGun.
        /// </summary>
        private float startX = 648f;

        private float spaceX = 315f;

        private float alpha_gray = 0.5f;

        /// <summary>
        /// Tint for the lock sprites on slots that are not selected.
        /// </summary>
        private Color lockColor = new Color(0.5647059f, 0.5647059f, 0.5647059f, 1f);

        /// <summary>
        /// Index of the centred cannon, which also indexes vip_sprNameArr and m_lisVipAttribute.
        /// </summary>
        private int selectGun;

        private bool isMove;

        private GameObject shuoming;

        private int curVipLv;

        private string[] vip_sprNameArr = new string[]
        {
            "gun_vip_1",
            "gun_vip_2",
            "gun_vip_3",
            "gun_vip_4",
            "gun_vip_5",
            "gun_vip_6",
            "gun_vip_7",
            "gun_vip_7",
            "gun_vip_9"
        };

        private Vector3[] vAngleArr = new Vector3[7];

        public static Color m_sc_gray = new Color(0.40392157f, 0.40392157f, 0.40392157f);

        private MessageCallBack OnCloseFunc;

        private int m_iTotalInfullNum;

        private int m_iInfullNumShow;

        private bool isAtLobby;

        private BY_LbPlayerNode lobbyPlayerNode;

        private Happy_BuYu.Game.BY_GamePlayerNode gamePlayerNode;
        /// <summary>
        /// Static overrides for the displayed and total infull counts that survive between shows;
        /// -1 means unset, and close or charge resets them.
        /// </summary>
        public static int m_iBeforeTotalInfull = -1;
        public static int m_iAfterTotalInfull = -1;
        public static int openByMenu = 1;
        public static int openByUIButtom = 2;
        /// <summary>
        /// ShowUI compares objEx with this value to decide whether closing calls UseNewGun.
        /// </summary>
        public static int openByVipLevUp = 3;
        private int openType;

        public UISprite Spr_vip;
        public UISprite Spr_Lvip;
        public UISprite Spr_Rvip;

        public UILabel lab_score_libtext;

        public UISprite spr_font_libpic;
    }
}

/// <summary>
/// Exposes the camera shake component under the Utilities menu path in the editor's Add Component
/// menu; it adds nothing to its base class.
/// </summary>
[AddComponentMenu("Utilities/Camera Shake")]
public class _CameraShake : ThinksquirrelSoftware.Utilities.CameraShake {}
