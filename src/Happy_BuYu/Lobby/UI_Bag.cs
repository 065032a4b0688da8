/*
 * Shows the player's bag as a grid of slots filled from the player node's props, cannon equipment
 * and fish-scene backgrounds, with a right-hand detail panel and action buttons for the selected
 * slot. ShowUI reads an optional int[] argument and fetches the player node. It then calls
 * RefrushPropInfo to rebuild the slots and InitSelectGoods to pick a selection and bind the detail
 * panel; that order matters because selection scans the slots just filled. OnClick turns button
 * presses into alerts, panel openings or HTTP requests, and moves the selection when a filled slot
 * is clicked. Update re-checks the selected IDs every frame. The static self field, set in Awake
 * and cleared in DestroyUI, lets the static helpers reach the open instance, while other static
 * helpers work straight from GDUtil.myPlay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

using PokerCommon.Util;
using PokerCommon.Music;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    public class UI_Bag : BY_BasePanel
    {
        private const string TAG = "UI_Bag ";
        /// <summary>
        /// Inside-message key sent with { true, uuid } whenever a cannon is equipped, both from the
        /// Equip button and from ChangeOutTimeGun.
        /// </summary>
        public const string LB_EQUIP_MEDAL = "lbEquipMedal";
        public const string LB_REPLACE_MEDAL = "lbReplaceMedal";

        //----------------------
        //UI声明
        public static UI_Bag self;
        public UITable goodsTable;
        public GameObject singleGoods;
        public UISprite spr_rightBg;
        public UIPanel goodsShowPanel;
        public UIButton close_btn;
        // 右侧道具信息
        public ObjSelectPropInfo objSelectPropInfo;
       
        // 左侧选中道具信息
        public ObjPropInfo selectObjPropInfo;
        /// <summary>
        /// Prop ID of the selected slot. Update sets it and m_iSelectUUID back to 0 once the
        /// selected item is gone, and the sell, present and decompose flows all read it.
        /// </summary>
        public int m_iSelectPropID;
        /// <summary>
        /// A UUID of 0 marks a stackable prop that Update counts with GetPropNum. Any other value
        /// marks an equipment entry that Update looks up with GetEquipmentID.
        /// </summary>
        public uint m_iSelectUUID;

        //----------------------
        //数据声明
        //玩家背包信息
        List<ObjPropInfo>				m_listObjPropInfo = new List<ObjPropInfo>();
        /// <summary>
        /// Rebuilt on every RefrushPropInfo: IDs of props with a positive count that
        /// CheckPropIfInPack accepts, sorted ascending.
        /// </summary>
        List<int>                      m_listPropID = new List<int>();
        /// <summary>
        /// Cannon entries left after RefrushPropInfo's filters, kept in CompareEquipment order;
        /// GetEquipById searches this list.
        /// </summary>
        List<EquipmentInfoDef> m_listEquipment = new List<EquipmentInfoDef>();

        //玩家数据
        BY_LbPlayerNode pLBPlayerNode;
       private const int m_iPropNormalCol = 4;
       private const int m_iPropNormalRow = 5;
       public static Color m_sc_lightBlue = new Color(0.5372549f, 0.8156863f, 0.95686275f);
       //各按钮的世界坐标
        public static Vector3[] m_vecBtnPos = { new Vector3(-230, -250, 0), new Vector3(0, -250, 0), new Vector3(230, -250, 0) };
      /// <summary>
      /// Static so it can be read without the instance; it is updated every time the selection
      /// changes, in InitSelectGoods and in OnClick.
      /// </summary>
      public static string selectIconName = string.Empty;

      // 背包页面最大数量，不足自动补齐
      private int maxGridCount = 24;

        //----------------------
        public static int[] objExArr = new int[0];
        /// <summary>
        /// Taken from element 0 of ShowUI's int[] argument and reset to 0 on every ShowUI. A
        /// nonzero value sends a present straight to friendIDGive instead of opening the recipient
        /// panel.
        /// </summary>
        public static int isFromFriend = 0;
        //记录前一个界面的玩家ID
        public static int friendIDGive = 0;
        /// <summary>
        /// RefrushPropInfo resets this to 0 at its start; when it equals 1, slot 0 is given
        /// SetShowPropInfo(-1, 0, 0) and the slot counts toward iGoodsNum.
        /// </summary>
        public static int specialGoodsCount = 0;
        
        public override void Awake()
        {
            // Publishes this instance so Hide_obj, RefrushItemInfo and other static callers can
            // reach it.
            self = this;
            base.Awake();
        }

        public override void HideUI()
        {
            base.HideUI();
            // Clears the highlight and info of the selected slot before hiding. The reference
            // itself is kept, so the next InitSelectGoods deselects it again when it picks a slot.
            if (selectObjPropInfo != null)
            {
                selectObjPropInfo.select_state = 0;
                selectObjPropInfo.Update();
                selectObjPropInfo.ResetPropInfo();
            }
            // The background panel is hidden together with the bag, and the deactivation comes
            // last.
            UI_Bag_Bg.self.HideUI();
            this.gameObject.SetActive(false);
        }

        public static void Hide_obj()
        {
            // Does nothing if the panel was destroyed or is already inactive, so callers can use
            // it without knowing the panel's state.
            if (self != null && self.gameObject != null && self.gameObject.activeSelf)
            {
                self.HideUI();
            }
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            // Clearing self makes RefrushItemInfo and Hide_obj no-ops after destruction.
            self = null;
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            isFromFriend = 0;
            // objEx must be an int[] with at least two elements; the cast throws for any other
            // type. For example, new int[] { 1, 42 } gives isFromFriend 1 and friendIDGive 42.
            // Only isFromFriend is reset when objEx is null.
            if (null != objEx)
            {
                objExArr = (int[])objEx;
                isFromFriend = objExArr[0];
                friendIDGive = objExArr[1];
            }

            Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
            // The template slot is found by name under goodsTable and kept inactive.
            // CreateOneObjGoodsInfo clones it, so the template itself never shows as a slot.
            singleGoods = goodsTable.transform.Find("singleGoods").gameObject;
            // 默认隐藏
            singleGoods.SetActive(false);

            //获取数据
            pLBPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;            
            // Opening the bag clears the player's new-pack flag.
            pLBPlayerNode.m_bNewPack = false;
            // The slots must be filled before InitSelectGoods, because selection looks for the
            // first non-empty slot.
            RefrushPropInfo();
            InitSelectGoods();

            //设置背包里节点的显示位置
            SpringPanel.Begin(goodsShowPanel.gameObject, new Vector3(0, 1, 0), 100);
            for (int i = 0; i < m_listObjPropInfo.Count; i++)
            {
                m_listObjPropInfo[i].SetAnimFinish();
            }
            // Clears the bag badge on the bottom bar, since the bag is now being viewed.
            UI_Lb_Bottom.self.SetBagNewTag(false);
            PlayUIOpenVClose(0, null);

            UI_Bag_Bg.LoadUI();
            UI_Lb_Top.self.AddMoneyEtc(0, 0);
            UI_Lb_Top.self.AddMoneyEtc(1, 0);

            gameObject.SetActive(true);
        }

        // 背包显示道具格子数量
        int GetOnePagePropNum()
        {
            return 4 * 5;
        }
        // 创建一个道具显示控制对象
        void CreateOneObjGoodsInfo()
        {
            // Each call appends one slot. The index passed to InitPropInfo is the list count
            // before Add, so slots are numbered 0, 1, 2 and so on in creation order.
            ObjPropInfo tmpbj = new ObjPropInfo(this);
            GameObject tmpGameObj = Instantiate(singleGoods);

            if (tmpbj == null || tmpGameObj == null)
            {
                return;
            }

            // The clone is activated, reparented under goodsTable with zero rotation and unit
            // scale so UITable can lay it out, and registered with AddClick so its clicks reach
            // OnClick.
            tmpGameObj.SetActive(true);
            tmpbj.InitPropInfo(tmpGameObj, m_listObjPropInfo.Count);
            tmpGameObj.transform.parent = goodsTable.transform;
            tmpGameObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
            tmpGameObj.transform.localScale = new Vector3(1f,1f,1f);
            AddClick(tmpbj.singleObjGoods);
            m_listObjPropInfo.Add(tmpbj);
        }
        // 销毁一个道具对象
        void DestoryOneObjGoodsInfo(int iIndex)
        {
            m_listObjPropInfo[iIndex].RealeaseAllObjInfo();
        }
        // 刷新右侧道具显示页
        //由于使用了AssetDataManage控制图标的加载，所以，必须在刷新过道具数据后调用此接口，否者有可能显示不出图标
        public void RefrushSelectPropInfo()
        {
            // Does nothing until both the detail panel and a selection exist. The slot is updated
            // first so that the panel copies its current data.
            if (objSelectPropInfo != null && selectObjPropInfo != null)
            {
                selectObjPropInfo.Update();
                objSelectPropInfo.SetSelectPropInfo(selectObjPropInfo);
            }
        }
        /// <summary>
        /// 旧背包机制新加资源时最好调用此接口刷新下背包
        /// </summary>
        public static void RefrushItemInfo()
        {
            // Does nothing when the bag has not been loaded. Otherwise it deselects, rebuilds the
            // slots and re-selects, in the same order ShowUI uses.
            if (self != null)
            {
                if (self.selectObjPropInfo != null)
                {
                    self.selectObjPropInfo.select_state = 0;
                    self.selectObjPropInfo.Update();
                    self.selectObjPropInfo.ResetPropInfo();
                }
                self.RefrushPropInfo();
                self.InitSelectGoods();
            }
        }
        //刷新整个背包信息
        void RefrushPropInfo()
        {
            // Fills the slots in a fixed order: special slot, guide gun seat, cannons, fish
            // backgrounds, then props. Each writer advances the shared cursor tmpResPropNum.
            specialGoodsCount = 0;

            //开始刷新显示
            // 刷新道具
            m_listPropID.Clear();
            foreach (PropInfoDef tmpInfo in pLBPlayerNode.m_dicUserProp.Values)
            {
                // Only props with a positive count that BY_PropManage keeps in the pack are
                // listed.
                if (tmpInfo.iPropNum > 0 && BY_PropManage.CheckPropIfInPack(tmpInfo.iPropID))
                {
                    m_listPropID.Add(tmpInfo.iPropID);
                }
            }
            // The ascending sort makes props appear in prop-ID order.
            m_listPropID.Sort();
            // 刷新装备
            m_listEquipment.Clear();
            foreach (EquipmentInfoDef tmpInfo in pLBPlayerNode.m_dicEquipment.Values)
            {
                // Equipment with prop ID 1000 is never listed in the bag.
                if (tmpInfo.iPropID == 1000)
                {
                    continue;
                }

                // 检查是否是过期炮台
                if (tmpInfo.iEndTimeStamp > 0 && Sdk.Tools.JavaTimeToUnityTime(tmpInfo.iEndTimeStamp * 1000L) <= BY_GlobalData.GetServerTime())
                {
                    if (tmpInfo.iIsEquiped == 0)		// 并且炮台没有装备
                    {
                        continue;
                    }
                }
                m_listEquipment.Add(tmpInfo);
            }
            // CompareEquipment puts equipped cannons first, then sorts by higher prop id, then
            // higher level. It returns 0 for complete ties, and the sort does not keep the order
            // of identical entries.
            m_listEquipment.Sort(CompareEquipment);

            // Number of slots the fill loops below may write. For example, special 0, 5 props, 3
            // cannons and 2 backgrounds give 10.
            int iGoodsNum = specialGoodsCount + m_listPropID.Count + m_listEquipment.Count + pLBPlayerNode.fishBgTexList.Count;

            // Tops the slot list up to maxGridCount, 24, before comparing it with the goods count.
            if (maxGridCount > m_listObjPropInfo.Count)
            {
                for (int i = m_listObjPropInfo.Count; i < maxGridCount; i++)
                {
                    CreateOneObjGoodsInfo();
                }
            }

            // With more goods than slots, slots are appended until the count equals iGoodsNum. For
            // example, 30 goods with 24 slots creates 6 more.
            if (iGoodsNum > m_listObjPropInfo.Count)
            {
                //如果道具数量比背包格子数量大，则添加格子
                for (int i = m_listObjPropInfo.Count; i < iGoodsNum; i++)
                {
                    CreateOneObjGoodsInfo();
                }
            }
            else
            {
                //如果道具数量小，则销毁格子
                for (int i = m_listObjPropInfo.Count; i > iGoodsNum; i--)
                {
                    DestoryOneObjGoodsInfo(i - 1);
                }
            }

            // 刷新道具，可能会存在空格子
            int tmpResPropNum = 0;
            if (specialGoodsCount == 1)
            {
                // The special slot always takes index 0 when present.
                m_listObjPropInfo[tmpResPropNum].SetShowPropInfo(-1, 0, 0);
                tmpResPropNum++;
            }

            //显示cd中的炮座
            if (pLBPlayerNode.m_iGunSeatGuideId > 0)
            {
                // Sets a per-user PlayerPrefs flag and places the guide gun seat right after the
                // special slot. Its ID is skipped in the prop loop, and m_iGunSeatGuideId is
                // cleared after filling, so the seat is moved forward only on this refresh.
                PlayerPrefs.SetInt("BY_GUN_SEAT_GUIDE" + BY_GlobalData.m_iUserId, 1);
                PlayerPrefs.Save();

                m_listObjPropInfo[tmpResPropNum].SetShowPropInfo(pLBPlayerNode.m_iGunSeatGuideId, 0, 0);
                tmpResPropNum++;
            }

            //显示炮台
            for (int i = 0; i < m_listEquipment.Count; i++)
            {
                int tmpiID = m_listEquipment[i].iPropID;
                // Cannons keep their UUID and end timestamp, so their slot can be told apart from
                // other entries with the same prop ID.
                m_listObjPropInfo[tmpResPropNum].SetShowPropInfo(tmpiID,(uint)m_listEquipment[i].iUUID, m_listEquipment[i].iEndTimeStamp);
                tmpResPropNum++;
            }

            // 显示渔场外观
            for (int i = 0; i < pLBPlayerNode.fishBgTexList.Count; i++)
            {
                EquipmentInfoDef equipment = pLBPlayerNode.fishBgTexList[i];

                // Uses the same expiry test as the cannons, but an expired background is shown
                // only if it is the one currently equipped.
                if (equipment.iEndTimeStamp > 0 && Sdk.Tools.JavaTimeToUnityTime(equipment.iEndTimeStamp * 1000L) <= BY_GlobalData.GetServerTime())
                {
                    // 在服务器登录时会根据过期时间自动移除渔场外观的装备，此if不会执行
                    if (equipment.iPropID != pLBPlayerNode.GetEquipFishSceneBgNum())
                    {
                        continue;
                    }
                }

                m_listObjPropInfo[tmpResPropNum].SetShowPropInfo(equipment.iPropID, (uint)equipment.iUUID, equipment.iEndTimeStamp);
                tmpResPropNum++;
            }

            // 显示道具
            for (int i = 0; i < m_listPropID.Count; i++)
            {
                // Skips the guide gun seat, which was already placed near the front, so it is not
                // shown twice.
                if (pLBPlayerNode.m_iGunSeatGuideId == m_listPropID[i])
                {
                    continue;
                }

                m_listObjPropInfo[tmpResPropNum].SetShowPropInfo(m_listPropID[i], 0, 0);
                tmpResPropNum++;
            }

            pLBPlayerNode.m_iGunSeatGuideId = 0;

            for (int i = 0; i < m_listObjPropInfo.Count; i++)
			{
				// Every slot is updated after SetShowPropInfo so that its visuals match the new
				// data before the table is repositioned.
				m_listObjPropInfo[i].Update();     
			}

            // Forces UITable to lay out the slots now, not on a later frame.
            goodsTable.GetComponent<UITable>().repositionNow = true;
            goodsTable.GetComponent<UITable>().Reposition();
            GameTools.SetUIScrollViewScroll(goodsShowPanel.GetComponent<UIScrollView>(), goodsTable.transform, 6);
        }

        void InitSelectGoods()
        {
            // The detail panel is built lazily and only once, so its buttons are registered with
            // AddClick a single time no matter how often InitSelectGoods runs.
            if (objSelectPropInfo == null)
            {
                objSelectPropInfo = new ObjSelectPropInfo(this);
                objSelectPropInfo.InitSelectPropInfo(spr_rightBg.gameObject);
                AddClick(objSelectPropInfo.BtnSell.gameObject);
				AddClick(objSelectPropInfo.BtnEquip.gameObject);
                AddClick(objSelectPropInfo.BtnUnEquip.gameObject);
				AddClick(objSelectPropInfo.BtnPresent.gameObject);
                AddClick(objSelectPropInfo.BtnEquipGunSeat.gameObject);
                AddClick(objSelectPropInfo.BtnUse.gameObject);
                AddClick(objSelectPropInfo.BtnDecompose.gameObject);
			}

            // The loop stops at the first filled slot; slot 0 then becomes the selection, and
            // RefrushPropInfo always writes its goods starting at slot 0.
            for (int i = 0; i < m_listObjPropInfo.Count; i++)
            {
                if (!m_listObjPropInfo[i].m_bNullProp)
                {
                    if (selectObjPropInfo != null)
                    {
                        selectObjPropInfo.select_state = 0;
                    }
                    // 初始化时默认选中背包中的第一个可选择道具
                    selectObjPropInfo = m_listObjPropInfo[0];
                    selectObjPropInfo.select_state = 1;
                    //设定选中道具ID
                    m_iSelectPropID = selectObjPropInfo.m_iShowGoodsID;
                    m_iSelectUUID = selectObjPropInfo.m_iShowUUID;
                    selectIconName = selectObjPropInfo.goods_spr.spriteName;
                    objSelectPropInfo.SetSelectPropInfo(selectObjPropInfo);
                    objSelectPropInfo.singleObjSelectPropInfo.SetActive(true);
                    break;
                }
            }
            
            // The detail panel is hidden only when no slot has ever been selected.
            if (selectObjPropInfo == null)
            {
                objSelectPropInfo.singleObjSelectPropInfo.SetActive(false);
            }
        }

        void Update()
        {
            // Per-frame poll: every slot is refreshed, then the selection is checked. Only IDs
            // from 1 to 2000 are checked, so IDs above 2000, which OnClick routes through
            // UI_Bag_SecondInfoUI, are left alone.
            for (int i = 0; i < m_listObjPropInfo.Count; i++)
            {
                m_listObjPropInfo[i].Update();
            }

            if (m_iSelectPropID > 0 && m_iSelectPropID <= 2000)
            {
                if (m_iSelectUUID == 0)
                {
                    // For example, after prop 606 with UUID 0 has been sold, GetPropNum returns 0
                    // and both selected values are reset to 0.
                    int tmpNum = pLBPlayerNode.GetPropNum(m_iSelectPropID);
                    if (tmpNum < 1)
                    {
                        m_iSelectPropID = 0; m_iSelectUUID = 0;
                    }
                }
                else
                {
                    // A negative GetEquipmentID result means the UUID is no longer in the player's
                    // equipment, so the selection is cleared.
                    if (pLBPlayerNode.GetEquipmentID(m_iSelectUUID) < 0)
                    {
                        m_iSelectPropID = 0; m_iSelectUUID = 0;
                    }
                }
            }
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString("click"+go.name);          
            //点击其他按钮时禁用后续按键
            if (!BY_LbIslandPanel.isAllowOnClick())
            {
                return;
            }

            if (go == objSelectPropInfo.BtnSell.gameObject)
            {
                // Prop 606 cannot be sold while m_iGunBetValue is under 300. If
                // MsgTypeWhetherSendReq(24) returns true, nothing is shown. Otherwise a confirm
                // prompt calls ConfirmSell.
                if (pLBPlayerNode.m_iGunBetValue < 300 && m_iSelectPropID == 606)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_010"), "", null, false, null, 10, null, false);
                }
                else if (BY_LbHttpMsgReq.MsgTypeWhetherSendReq(24))
                {
                }
                else if (go == objSelectPropInfo.BtnSell.gameObject)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_011", BY_PropManage.GetPropDes(m_iSelectPropID).GetPropName()), "", new MessageCallBack(ConfirmSell), true, null, 0, null, false);
                }
            }

            if (go == objSelectPropInfo.BtnEquip.gameObject)
            {
                // Equipping is refused, with alert_012 and no request, when the detail label's
                // text ends with the literal checked here.
                if (objSelectPropInfo.goods_des_lab.text.EndsWith("过期"))
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_012"), "", null, false, null, 10, null, false);
                    return;
                }

                MusicManage.PlayMusicByNum("by_equip", -1);
                // IDs above 2000 are equipped through UI_Bag_SecondInfoUI. Lower IDs send the
                // LB_EQUIP_MEDAL inside message and then an equip request with the UUID cast to
                // int. isPlayEquipAnim is set in both cases.
                if (m_iSelectPropID > 2000)
                {
                    objSelectPropInfo.isPlayEquipAnim = true;
                    UI_Bag_SecondInfoUI.SendMsg(m_iSelectPropID);
                }
                else
                {
                    objSelectPropInfo.isPlayEquipAnim = true;
                    InsideMsgUtil.SendInsideMsg(LB_EQUIP_MEDAL, new object[] { true, m_iSelectUUID });
                    BY_LbHttpMsgReq.SendEquipGunReq((int)m_iSelectUUID);
                }
            }
            else if (go == objSelectPropInfo.BtnPresent.gameObject)
            {
                // The ID and UUID are stored on the player node before any checks, so later steps
                // such as the nickname request and the recipient panel can read them.
                pLBPlayerNode.m_iPresentPropID = m_iSelectPropID;
                pLBPlayerNode.m_iPresentUUID = m_iSelectUUID;

                int tmpVipLevel = BY_VipProfiles.GetVipLevel(pLBPlayerNode.m_iTotalInfullNum);
                tmpVipLevel = 1000;

                // Checks run in this order: guest login prompt, the bet limit for props 606 and
                // 603, the VIP level against presentLimitVipLv, then at least 10 units unless the
                // prop is of type Gun or Box.
                if (BY_GlobalData.IsGuest())
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_654"), TextLib.GetText("alert_035"), new MessageCallBack(UI_Lb_Bottom.self.CallBack_BackLogin), true, null, 0, new MessageCallBack(UI_Lb_Bottom.self.CallBack_BackLogin), 0);
                }
                else if (pLBPlayerNode.m_iGunBetValue < 300 && (m_iSelectPropID == 606 || m_iSelectPropID == 603))
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_013"), "", null, false, null, 10, null, false);
                }
                else if (tmpVipLevel < BY_GlobalData.presentLimitVipLv) //如果是Vip1以下的玩家
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_330",BY_GlobalData.presentLimitVipLv), "", null, false, null, 10, null, false);
                }
                else if (pLBPlayerNode.GetPropNum(m_iSelectPropID) < 10
                          && BY_PropManage.GetPropDes(m_iSelectPropID).iPropType != PropDescription.PropType.Type_Gun
                           && BY_PropManage.GetPropDes(m_iSelectPropID).iPropType != PropDescription.PropType.Type_Box) //炮座和箱子道具只需要1个即可赠送
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_014", BY_PropManage.GetPropDes(m_iSelectPropID).GetPropName()), "", null, false, null, 10, null, false);
                }
                else if (UI_Bag.isFromFriend != 0)
                {
                    // When the bag was opened from a friend, the recipient is already known. Gun
                    // and Box props are sent one unit at a time, other props 10 at a time,
                    // matching the amount checked above.
                    pLBPlayerNode.m_iPresentUserID = UI_Bag.friendIDGive;
                    if (BY_PropManage.GetPropDes(pLBPlayerNode.m_iPresentPropID).iPropType == PropDescription.PropType.Type_Gun
                        || BY_PropManage.GetPropDes(pLBPlayerNode.m_iPresentPropID).iPropType == PropDescription.PropType.Type_Box)
                    {
                        pLBPlayerNode.m_iPresentPropNum = 1;
                    }
                    else
                    {
                        pLBPlayerNode.m_iPresentPropNum = 10;
                    }

                    if (objSelectPropInfo.CheckIsHaveGive())
                    {
                        BY_LbHttpMsgReq.SendGetNickNameReq(UI_Bag.friendIDGive);
                    }
                }
                else
                {
                    if (objSelectPropInfo.CheckIsHaveGive())
                    {
                        // Without a preset friend, UI "141" is opened to continue the present, but
                        // only if CheckIsHaveGive allows it.
                        UIManager.OpenUI("141", null, 0f, 0f);
                    }
                }
            }
            else if (go == objSelectPropInfo.BtnEquipGunSeat.gameObject)
            {
                objSelectPropInfo.isPlayEquipAnim = true;
                // The seat ID is recorded on the player node before the request.
                pLBPlayerNode.m_iEquipGunSeatId = m_iSelectPropID;
                BY_LbHttpMsgReq.SendEquipGunSeatReq(m_iSelectPropID);
            }
            else if (go == objSelectPropInfo.BtnUnEquip.gameObject)
            {
                //取消装备处理
                if (m_iSelectPropID > 2000)
                {
                    UI_Bag_SecondInfoUI.SendMsg(0);
                }
                else
                {
                    pLBPlayerNode.m_iEquipGunSeatId = 0;
                    BY_LbHttpMsgReq.SendEquipGunSeatReq(0);
                }
            }
            else if (go == objSelectPropInfo.BtnUse.gameObject)
            {
                // Prop 51 opens either the activity screen or pay UI "104", depending on
                // IsActivityTime. Other props need m_iGunBetValue of at least 1000 before UI "131"
                // opens. The bag hides whenever another screen opens.
                if (m_iSelectPropID == 51)
                {
                    if (BY_ActivityProfiles.IsActivityTime())
                    {
                        UI_ModeSelect.self.OnClick_Activity();
                    }
                    else
                    {
                        UI_Pay.OpenUI("104", null);
                    }
                    HideUI();
                }
                else if (pLBPlayerNode.m_iGunBetValue < 1000)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_015"), "", null, false, null, 10, null, false);
                }
                else
                {
                    UIManager.OpenUI("131", null, 0f, 0f);
                    HideUI();
                }
            }
            else if (go == objSelectPropInfo.BtnDecompose.gameObject)
            {
                // The shortage alert stops the flow. Otherwise the confirm prompt below is shown,
                // and decomposition asks for 10 units.
                if(pLBPlayerNode.GetPropNum (m_iSelectPropID) < 10)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_016", BY_PropManage.GetPropDes(m_iSelectPropID).GetPropName()), "", null, false, null, 10, null, false);
                    return;
                }
                // The material ID is stored before the prompt. HideUI closes the bag while the
                // prompt is still shown, and ComfirmDecompose later reads m_iSelectPropID, which
                // HideUI leaves unchanged.
                pLBPlayerNode.m_iDecomposeMaterialId = m_iSelectPropID;
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_017", BY_PropManage.GetPropDes(m_iSelectPropID).GetPropName()), "", new MessageCallBack(ComfirmDecompose), true, null, 0, null, false);
                HideUI();
            }

			// Runs after any button branch that did not return. Buttons never match a slot object,
			// so only slot clicks change the selection. Empty slots and the slot already selected
			// are ignored.
			for (int i = 0; i < m_listObjPropInfo.Count; i++)
			{
				if(!m_listObjPropInfo[i].m_bNullProp && m_listObjPropInfo[i].singleObjGoods == go)
				{
					if (selectObjPropInfo == m_listObjPropInfo[i])
						return;
					selectObjPropInfo.select_state = 0;
					selectObjPropInfo = m_listObjPropInfo[i];
					selectObjPropInfo.select_state = 1;
					//设定选中道具ID
					m_iSelectPropID = selectObjPropInfo.m_iShowGoodsID;
                    m_iSelectUUID = m_listObjPropInfo[i].m_iShowUUID;
                    selectIconName = selectObjPropInfo.goods_spr.spriteName;
					objSelectPropInfo.SetSelectPropInfo(selectObjPropInfo);
					break;
				}
			}
        }

        /// <summary>
        /// 确认分解材料信息
        /// </summary>
        public void ComfirmDecompose()
        {
            // Always asks for 10 units, the same amount the Decompose button required the player
            // to hold.
            BY_LbHttpMsgReq.SendDecomposeMaterialReq(m_iSelectPropID, 10);
        }

        /// <summary>
        /// 确定出售物品
        /// </summary>
        public void ConfirmSell()
        {
            // Sells the whole stack, counted when the player confirms. For example, holding 7
            // units sends 7. The ID is also recorded on the player node.
            pLBPlayerNode.m_iSellGunSeatID = m_iSelectPropID;
            int iSoldNum = pLBPlayerNode.GetPropNum(m_iSelectPropID);
            BY_LbHttpMsgReq.SendPropOpenReq(m_iSelectPropID, iSoldNum);
        }

        /// <summary>
        /// 获取选中道具ID
        /// </summary>
        /// <returns></returns>
        public int GetSelectPropID()
        {
            return m_iSelectPropID;
        }

        public uint GetSelectUUID()
        {
            return m_iSelectUUID;
        }

        /// <summary>
        /// A negative result puts x first. For example, an equipped entry (1) against an unequipped
        /// one (0) returns -1. Two unequipped entries with prop ID 1005 at levels 2 and 5 return 1
        /// for (level 2, level 5), so level 5 comes first.
        /// </summary>
        public static int CompareEquipment(EquipmentInfoDef x, EquipmentInfoDef y)
        {
            if (x.iIsEquiped > y.iIsEquiped)
            {
                return -1;
            }
            else if (x.iIsEquiped < y.iIsEquiped)
            {
                return 1;
            }
            else
            {
                if (x.iPropID > y.iPropID)
                {
                    return -1;
                }
                else if (x.iPropID < y.iPropID)
                {
                    return 1;
                }
                else
                {
                    if (x.iLevel > y.iLevel)
                    {
                        return -1;
                    }
                    else if (x.iLevel < y.iLevel)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        public EquipmentInfoDef GetEquipById(int iPropID)
        {
            // Returns the first match in the sorted list, so for a shared prop ID an equipped
            // entry or the higher level comes first. Returns null when none is found.
            for (int i = 0; i < m_listEquipment.Count; i++)
            {
                if (m_listEquipment[i].iPropID == iPropID) return m_listEquipment[i];
            }
            return null;
        }

        //检测换过期炮台
        public static void ChangeOutTimeGun()
        {
            CPrint.printWarning("UI_Bag 更换过期炮台");

            // The first pass only finds out whether any equipped entry has passed its end time.
            // Nothing is replaced unless one has.
            bool isContainOutOfTimeGun = false;
            BY_LbPlayerNode tmpLBPlayer = (GDUtil.myPlay) as BY_LbPlayerNode;

            foreach (EquipmentInfoDef tmpInfo in tmpLBPlayer.m_dicEquipment.Values)
            {
                if (tmpInfo.iEndTimeStamp > 0 && Sdk.Tools.JavaTimeToUnityTime(tmpInfo.iEndTimeStamp * 1000L) <= BY_GlobalData.GetServerTime())
                {
                    if (tmpInfo.iIsEquiped == 1)
                    {
                        isContainOutOfTimeGun = true;
                        break;
                    }
                }
            }

            if (isContainOutOfTimeGun)
            {
                //获取背包里最优质的炮台
                int iMaxGunLevel = 0;

                // Candidates are unexpired, unequipped entries. Entries that never expire
                // (timestamp 0) always qualify.
                foreach (EquipmentInfoDef tmpInfo in tmpLBPlayer.m_dicEquipment.Values)
                {
                    if (tmpInfo.iEndTimeStamp > 0 && Sdk.Tools.JavaTimeToUnityTime(tmpInfo.iEndTimeStamp * 1000L) <= BY_GlobalData.GetServerTime())
                    {
                        continue;
                    }
                    if (tmpInfo.iIsEquiped == 1)
                    {
                        continue;
                    }
                    // The maximum is taken over iPropID and then matched against iPropID below.
                    if (iMaxGunLevel < tmpInfo.iPropID)
                    {
                        iMaxGunLevel = tmpInfo.iPropID;
                    }
                }

                //默认的炮台
                if (iMaxGunLevel < 1000)
                {
                    // For example, if every other cannon has expired, the maximum stays 0 and is
                    // raised to 1000.
                    iMaxGunLevel = 1000;
                }

                // Equips the first dictionary entry with the chosen ID, sending the inside message
                // before the HTTP request as the Equip button does. If no entry matches, nothing
                // is sent.
                foreach (EquipmentInfoDef tmpInfo in tmpLBPlayer.m_dicEquipment.Values)
                {
                    if (tmpInfo.iPropID == iMaxGunLevel)
                    {
                        InsideMsgUtil.SendInsideMsg(LB_EQUIP_MEDAL, new object[] { true, (uint)tmpInfo.iUUID });
                        BY_LbHttpMsgReq.SendEquipGunReq(tmpInfo.iUUID);
                        break;
                    }
                }
            }

            // The fish-background check runs whether or not a cannon was replaced. If the equipped
            // background ID is not positive or is not in fishBgTexList, SendMsg(0) is sent.
            bool isCurrentEquip = false;

            // 检查渔场外观
            for (int i = 0; i < tmpLBPlayer.fishBgTexList.Count; i++)
            {
                EquipmentInfoDef equipment = tmpLBPlayer.fishBgTexList[i];

                int equipID = tmpLBPlayer.GetEquipFishSceneBgNum();
                if (equipID > 0 && equipment.iPropID == equipID)
                {
                    isCurrentEquip = true;
                    break;
                }
            }

            if (!isCurrentEquip)
            {
                UI_Bag_SecondInfoUI.SendMsg(0);
            }
        }

        /// <summary>
        /// 检查是否有新获取道具
        /// </summary>
        public static bool IsShowNewInBottomBtn()
        {
            // Returns true at the first item not yet marked as seen. Cannons and backgrounds are
            // filtered the same way RefrushPropInfo filters them, so only items the bag would list
            // can raise the badge.
            BY_LbPlayerNode tmpLBPlayer = (GDUtil.myPlay) as BY_LbPlayerNode;

            foreach (EquipmentInfoDef tmpInfo in tmpLBPlayer.m_dicEquipment.Values)
            {
                if (tmpInfo.iPropID == 1000)
                {
                    continue;
                }

                if (tmpInfo.iEndTimeStamp > 0 && Sdk.Tools.JavaTimeToUnityTime(tmpInfo.iEndTimeStamp * 1000L) <= BY_GlobalData.GetServerTime())
                {
                    if (tmpInfo.iIsEquiped == 0)
                    {
                        continue;
                    }
                }
                // An item counts as new until its per-user PlayerPrefs key holds 2. GetInt returns
                // 0 for a missing key, so items that were never viewed count as new.
                if (PlayerPrefs.GetInt("BY_newGun_" + tmpInfo.iUUID + "_" + BY_GlobalData.m_iUserId) != 2)
                {
                    return true;
                }
            }

            for (int i = 0; i < tmpLBPlayer.fishBgTexList.Count; i++)
            {
                EquipmentInfoDef equipment = tmpLBPlayer.fishBgTexList[i];

                if (equipment.iEndTimeStamp > 0 && Sdk.Tools.JavaTimeToUnityTime(equipment.iEndTimeStamp * 1000L) <= BY_GlobalData.GetServerTime())
                {
                    // 在服务器登录时会根据过期时间自动移除渔场外观的装备，此if不会执行
                    if (equipment.iPropID != tmpLBPlayer.GetEquipFishSceneBgNum())
                    {
                        continue;
                    }
                }

                // Background keys use the prop ID, while cannon keys use the UUID, so two cannons
                // with the same prop ID are tracked separately.
                if (PlayerPrefs.GetInt("BY_newFishBg_" + equipment.iPropID + "_" + BY_GlobalData.m_iUserId) != 2)
                {
                    return true;
                }
            }

            foreach (PropInfoDef tmpInfo in tmpLBPlayer.m_dicUserProp.Values)
            {
                PropDescription tmpProp = BY_PropManage.GetPropDes(tmpInfo.iPropID);
                // Only props of type Gun are checked for the new marker. A null description is
                // skipped.
                if (tmpProp != null && tmpProp.iPropType == PropDescription.PropType.Type_Gun && PlayerPrefs.GetInt("BY_newGunSeat_" + tmpInfo.iPropID + "_" + BY_GlobalData.m_iUserId) != 2)
                {
                    return true;
                }
            }

            return false;
        }

        public static void UpdateMoneyNumber(int money)
        {
            // Does nothing while the background panel or its label is not loaded, so callers need
            // not check whether the bag is open.
            if (UI_Bag_Bg.self != null && UI_Bag_Bg.self.lab_moneyNumber != null)
            {
                UI_Bag_Bg.self.lab_moneyNumber.text = money.ToString();
            }
        }

        public static void UpdateDiamondNumber(int diamond)
        {
            if (UI_Bag_Bg.self != null && UI_Bag_Bg.self.lab_diamondNumber != null)
            {
                UI_Bag_Bg.self.lab_diamondNumber.text = diamond.ToString();
            }
        }
    }
}
