/*
 * Runs a scrolling level map for the miner mode. Three page textures sit side by side. The middle
 * page can be dragged within limits, and pressing a page swaps it into the middle slot and lays
 * all pages out again. Each page in range is filled with point clones made from a template, one
 * per level, styled as passed with stars, as the next level with the player's head, or plain with
 * an optional chest. After a level is passed, a chain of Invoke callbacks plays the star,
 * head-move and award steps while two flags block input. Opening the map hides and moves lobby
 * widgets and records them so ExitCopyMap can put them back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Happy_BuYu.UITool ;
using Sdk;
using Happy_BuYu;
using PokerCommon.Util;
using Happy_BuYu.GlobalVO ;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// Level-map panel kept as a static singleton. It reads level numbers and positions from
    /// BY_GoldenMinerData and pass state from levelManage, and reaches other lobby panels through
    /// their static self fields.
    /// </summary>
    public class UI_MinerMap :BY_BasePanel 
    {
        /// <summary>
        /// ExitCopyMap branches on this value. In MAPSTATE_MAP it leaves the map entirely; in the
        /// other two states it only hides the overlay panel in front.
        /// </summary>
        public enum MapState
        {
            MAPSTATE_MAP,
            MAPSTATE_ENTRYALERT,
            MAPSTATE_CHOICEPROP,
        }

        /// <summary>
        /// Assigned in Awake before base.Awake and cleared in DestroyUI. Code inside the class also
        /// goes through it, for example ShowUI reads self.levelManage.
        /// </summary>
        public static UI_MinerMap self;

        public MapState curMapState;

        public UITexture boxCollider;

        /// <summary>
        /// First of the three page textures. MoveToMaxLevelPos loads them into copymapTextureArr in
        /// this order and takes the page width from this one.
        /// </summary>
        public UITexture copymapTexture;

        public UITexture copymapTexture02;

        public UITexture copymapTexture03;

        /// <summary>
        /// Page slots ordered left, middle, right. SetMiddlePage swaps entries so that slot 1 holds
        /// the middle page. The transform, collider and parent arrays below are swapped in step, so
        /// index i names the same page in all of them.
        /// </summary>
        private UITexture[] copymapTextureArr = new UITexture[3];

        private Transform[] copymapTransformArr = new Transform[3];

        private BoxCollider[] copymapBoxColliderArr = new BoxCollider[3];

        /// <summary>
        /// Page width taken from copymapTexture.width. Side pages are placed this far left and
        /// right of the middle one.
        /// </summary>
        public int copymapTexture_w;

        /// <summary>
        /// Template for level points, found as child tf_clone1 in Awake. SetPagePoint instantiates
        /// copies of it.
        /// </summary>
        private Transform tf_clone;

        /// <summary>
        /// Highest local x the middle page may take while the left slot holds page 0. OnDrag and
        /// MoveToMaxLevelPos clamp to it, and point x positions are measured relative to it.
        /// </summary>
        private float leftx = 1495f;

        /// <summary>
        /// Lowest local x the middle page may take while it shows the last page. It is computed in
        /// MoveToMaxLevelPos.
        /// </summary>
        private float rightx;

        /// <summary>
        /// The tf_parent child of each page, which holds that page's point clones.
        /// </summary>
        private Transform[] parentArr = new Transform[3];

        /// <summary>
        /// One-based page number per slot. A value of 0 or above customPageMax marks a slot that
        /// gets no points.
        /// </summary>
        private int[] pageArr = new int[3];

        //退出副本按钮
        public UIButton exitCopymapBtn;

        public Vector3 rememberGoldVPos;

        public Vector3 rememberDiamondVPos;

        /// <summary>
        /// Point clones per page texture. The key is the texture rather than the slot, so a page's
        /// clones follow it when SetMiddlePage moves it. List entry k is reused for the k-th point
        /// of whatever page the texture shows.
        /// </summary>
        private Dictionary<UITexture, List<GameObject>> pointDictionary = new Dictionary<UITexture, List<GameObject>>();

        /// <summary>
        /// Levels per page, set to the length of BY_GoldenMinerData.pointXArr.
        /// </summary>
        public int pageCount;

        /// <summary>
        /// Overlay panel. ShowUI puts its depth one step above the point layers.
        /// </summary>
        public UIPanel panel_second;

        public UITexture second_Background;

        /// <summary>
        /// UI_Lb_Top depth saved in ShowUI. SetOtherInterface raises the top bar above this panel,
        /// and ExitCopyMap restores this value.
        /// </summary>
        private int uiTopDepth;

        private Happy_BuYu.Lobby.BY_LbPlayerNode lobbyPlayerNode;

        /// <summary>
        /// Top-bar children that SetOtherInterface switched off; ExitCopyMap switches them on
        /// again.
        /// </summary>
        public List<GameObject> hideList = new List<GameObject>();

        /// <summary>
        /// Top-bar children kept visible but moved by SetOtherInterface; ExitCopyMap puts them
        /// back.
        /// </summary>
        public List<GameObject> showList = new List<GameObject>();


        /// <summary>
        /// A single halo object moved from point to point. It is reparented under the page that
        /// holds the marked point.
        /// </summary>
        public GameObject go_MaxLevelAperture;
        /// <summary>
        /// Point clone whose entry panel was opened last. The star and head-move callbacks act on
        /// it.
        /// </summary>
        public GameObject enterLevelObj;

        /// <summary>
        /// Point of the following level. It is set in PlayStarOverCallBack and moved into
        /// enterLevelObj by UpdateEnterLevelObjToNextLevelObj.
        /// </summary>
        public GameObject nextLevelObj;

        public int offx = 210;

        /// <summary>
        /// Page count. MoveToMaxLevelPos recomputes it as the level count divided by pageCount,
        /// rounded up.
        /// </summary>
        public int customPageMax = 2;


        /// <summary>
        /// Island visibility saved by SetOtherInterface and restored by ExitCopyMap.
        /// </summary>
        private bool rememberIslandState;

        //用于保存主角头像
        private Texture mainHeadPicture;

        //主角展出位置
        private Vector3 role_spr_Pos1;
        private Vector3 role_spr_Pos2;

        /// <summary>
        /// Compared with 1 in PlayStarOverCallBack. Above 1, the head marker moves on to the next
        /// level; otherwise it stays where it is.
        /// </summary>
        public int refreshCount;

        public BY_MinerLevelManage levelManage;

        /// <summary>
        /// Zero-based index of the clicked level, parsed from the point name. OpenNextEntryAlert
        /// advances it by one.
        /// </summary>
        public int curLevelIndex ;

        /// <summary>
        /// Area requested from the server in ShowUI when no levels are loaded yet. It starts at 1
        /// in Awake.
        /// </summary>
        public int curGetAreaNum ;

        public BY_MinerGoodsManage goodsManage ;

        /// <summary>
        /// Set while the star animation runs. Together with isPlayRoleHeadAni, it makes OnDrag,
        /// OnPress, OnClick and ExitCopyMap return early.
        /// </summary>
        public bool isPlayStarAni ;

        /// <summary>
        /// Raised when the head starts moving and cleared only by DelayControl. That can be up to
        /// two seconds after the award panel is scheduled.
        /// </summary>
        public bool isPlayRoleHeadAni ;

        public MinerStoreData sendStoreData ;

        /// <summary>
        /// Assigns self before base.Awake so code reached from there can already use it. It creates
        /// both managers, builds the friends-rank panel hidden under panel_second at half the
        /// screen width, and looks up the point template and the halo.
        /// </summary>
        public override void Awake()
        {
            self = this;

            base.Awake();

            levelManage = new BY_MinerLevelManage();

            goodsManage = new BY_MinerGoodsManage() ;

            Vector3 vP = Vector3.zero;
            vP.x = BY_GlobalData.w_Screen / 2f;
            string str = "BY/UIPrefab/GoldenMiner/";

            GameObject friendObj = Tools.makeInstance(str + "UI_MinerFriendsRank", panel_second.transform, vP, Quaternion.identity, Vector3.one);
            friendObj.name = "UI_MinerFriendsRank";
            friendObj.SetActive(false);

            tf_clone = transform.FindChild("tf_clone1");

            go_MaxLevelAperture = transform.FindChild("go_MaxLevelAperture").gameObject;

            curGetAreaNum = 1 ;

            goodsManage.Init(BY_GoldenMinerData.m_listMinerPropInfo );
        }

        /// <summary>
        /// Hiding the panel also runs ExitCopyMap. That call restores the lobby only in map state
        /// and does nothing while an animation flag is set.
        /// </summary>
        public override void HideUI()
        {
            base.HideUI();

            ExitCopyMap();
        }

        /// <summary>
        /// Clears the data in both managers and drops the singleton.
        /// </summary>
        public override void DestroyUI()
        {
            base.DestroyUI();
            levelManage.CleanAllData();

            goodsManage.CleanAllData();
            self = null;
        }

        /// <summary>
        /// Keeps the object inactive until OpenCopyMap switches it on. If levelManage already has
        /// levels, the map opens at once; otherwise this only sends the area score request, and the
        /// map stays hidden here.
        /// </summary>
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            
            lobbyPlayerNode = ( PokerCommon.Util.GDUtil.myPlay as Happy_BuYu.Lobby.BY_LbPlayerNode )  ;


            gameObject.SetActive(false);

            isPlayRoleHeadAni = false;

            isPlayStarAni = false;

            // Saved before SetOtherInterface lifts the top bar, so ExitCopyMap can put the old
            // depth back.
            uiTopDepth = UI_Lb_Top.self.Panel.depth;

            curMapState = MapState.MAPSTATE_MAP;

            // Depth order over the panel's own depth: point layers at +6, overlay panel at +7, top
            // bar at +8.
            panel_second.depth = gameObject.GetComponent<UIPanel>().depth + 7 ;

            // A top-bar head texture named by_lobby_head_ is replaced by the mail head texture;
            // any other head texture is used as it is.
            if (UI_Lb_Top.self.tex_RoleHead.mainTexture.name.Equals("by_lobby_head_"))
            {
                mainHeadPicture = (Texture)(PokerCommon.Util.AssetUtil.GetAsset(0, "Common/texture/by_mail_head"));
            }
            else
            {
                mainHeadPicture = UI_Lb_Top.self.tex_RoleHead.mainTexture;
            }

            if ( self.levelManage.lisLevels.Count > 0) //关卡数目
            {
                OpenCopyMap();
            }
            else
            {//去拉取关卡信息
                BY_MinerNetSender.SendGetMinerAreaRoundScore(curGetAreaNum);
            }

            // Hides the room chooser button and the room info panel, each only if it exists.
            if (Happy_BuYu.Lobby.BY_LbChooseScenePanel.self != null && Happy_BuYu.Lobby.BY_LbChooseScenePanel.self.btn_ChooseRoom != null)
            {
                Happy_BuYu.Lobby.BY_LbChooseScenePanel.self.btn_ChooseRoom.gameObject.SetActive(false);
            }
            if (Happy_BuYu.Lobby.BY_LbRoomInfoPanel.self != null && Happy_BuYu.Lobby.BY_LbRoomInfoPanel.self.gameObject != null)
            {
                Happy_BuYu.Lobby.BY_LbRoomInfoPanel.self.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Hides the lobby parts first and sets the head offset used by next-level markers. It then
        /// lays the pages out around the level to play next, and finally shows the panel and hides
        /// the running light, bottom bar and background.
        /// </summary>
        public void OpenCopyMap()
        {
            SetOtherInterface();
            role_spr_Pos1.x = 0;
            role_spr_Pos1.y = 81;
            role_spr_Pos1.z = 0;

            role_spr_Pos2.x = 0;
            role_spr_Pos2.y = 121;
            role_spr_Pos2.z = 0;
            MoveToMaxLevelPos(true);

            gameObject.SetActive(true);
            Happy_BuYu.Lobby.UI_RunningPackLlight.self.gameObject.SetActive(false);
            Happy_BuYu.Lobby.UI_Lb_Bottom.self.HideUI();

            UI_LbBg.self.gameObject.SetActive(false);

        }

        /// <summary>
        /// Only drags on a page texture move the map, and only along x. The new middle x is
        /// clamped: on the first page it can't go above leftx, and on the last page it can't go
        /// below rightx. For example, a middle at 1495 on page 1 dragged by 30 gives 1525, which is
        /// clamped back to 1495. Dragging never changes which page is in the middle; OnPress does
        /// that.
        /// </summary>
        protected override void OnDrag(GameObject go, Vector2 delta)
        {
            if (go == exitCopymapBtn.gameObject)
            {
                return;
            }

            if (isPlayStarAni || isPlayRoleHeadAni)
            {
                return;
            }

            if (go == copymapTexture.gameObject || go == copymapTexture02.gameObject || go == copymapTexture03.gameObject)
            {
                float middle_x = copymapTransformArr[1].localPosition.x + delta.x;
                //限制拖动
                if (pageArr[0] <= 0 && middle_x > leftx)
                {
                    middle_x = leftx;
                }

                if (pageArr[1] >= customPageMax && middle_x < rightx)
                {
                    middle_x = rightx;
                }

                copymapTransformArr[1].localPosition = new Vector3(middle_x, copymapTransformArr[1].localPosition.y, copymapTransformArr[1].localPosition.z);
                //设置其他左右两边的坐标位置
                SetPosition();
                return;
            }
        }

        /// <summary>
        /// Places the side pages one page width left and right of the middle page and forces y and
        /// z to 0. For example, a middle at x = 1495 with width w puts the left page at 1495 - w
        /// and the right page at 1495 + w.
        /// </summary>
        private void SetPosition()
        {
            Vector3 vP;
            vP.y = 0;
            vP.z = 0;
            float middle_x = copymapTransformArr[1].localPosition.x;
            vP.x = middle_x - copymapTexture_w;
            copymapTransformArr[0].localPosition = vP;
            vP.x = middle_x + copymapTexture_w;
            copymapTransformArr[2].localPosition = vP;

        }

        /// <summary>
        /// Gives both side pages the opposite x scale of the middle page, so neighbouring pages
        /// alternate between mirrored and normal. Their y and z scale are forced to 1.
        /// </summary>
        private void SetScale()
        {
            Vector3 localScale;
            localScale.y = 1;
            localScale.z = 1;
            float x = copymapTransformArr[1].localScale.x;
            localScale.x = -x;
            copymapTransformArr[0].localScale = localScale;
            copymapTransformArr[2].localScale = localScale;
        }

        /// <summary>
        /// Derives the side page numbers from the middle one. A middle of 1 gives {0, 1, 2}, and
        /// slot 0 with page 0 is then skipped when points are filled.
        /// </summary>
        private void SetPage()
        {
            pageArr[0] = pageArr[1] - 1;
            pageArr[2] = pageArr[1] + 1;
        }

        /// <summary>
        /// Fills all three slots in the order left, middle, right. A slot whose page is out of
        /// range returns at once.
        /// </summary>
        private void SetPoint(bool isNewPass)
        {
            for (int i = 0; i < pageArr.Length; i++)
            {
                //左右两个页面 设置的关卡
                SetPagePoint(i , isNewPass);
            }
        }

        /// <summary>
        /// Lays out one page's points. Page p covers level indices from (p - 1) * pageCount up to
        /// pageCount further, and clones are created on demand. The level's state picks its look:
        /// passed with stars, next level with the head and halo, or plain with an optional chest.
        /// Each clone is named point_i, which OnClick and GetPointObjByNum parse back.
        /// </summary>
        private void SetPagePoint(int index , bool isNewPass )
        {
            if (pageArr[index] <= 0 || pageArr[index] > customPageMax) //没有左边或者右边页面
            {
                return;
            }

            int start_index = ( pageArr[index]-1 ) * pageCount ; //每20个为一页 页数
            //拿到辅助列表 辅助对象
            List<GameObject> listClone = pointDictionary[copymapTextureArr[index]];
            Vector3 localPos;
            localPos.z = 0;

            // Index of the highest passed level. Without isNewPass, that point gets the head
            // marker instead of stars.
            int levelListIndex = BY_GoldenMinerData.GetLevelIndexByNum(BY_GoldenMinerData.m_MinerPassMaxLevelNum);
            //设置该页的20个关卡信息 遍历20
            for (int i = start_index; i < start_index + pageCount; i++)
            {
                // Slots wrap at 20. For example, with pageCount 20, page 2 covers indices 20 to 39
                // and reuses slots 0 to 19.
                int clone_index = i % 20 ;
                // Past the last level, a clone that already exists in the remaining slot is
                // hidden. The loop stops at the first slot that has no clone, which on page 1 is
                // always the case because start_index is 0.
                if (i >= BY_GoldenMinerData.GetAllLevelData().Count)
                {
                    if (clone_index < start_index && clone_index < listClone.Count)
                    {
                        listClone[clone_index].SetActive(false);
                    }
                    else
                    {
                        break;
                    }
                    continue;
                }
                Transform copymap_transform = parentArr[index];
                Transform curTransform = null;
                if (clone_index >= listClone.Count)
                {
                    curTransform = Tools.Instantiate(tf_clone.gameObject, copymap_transform, Vector3.zero, Vector3.one).transform;
                    listClone.Add(curTransform.gameObject);
                }
                else
                {
                    curTransform = listClone[clone_index].transform;
                }
                //找到关卡按钮 go_Point
                Transform point = curTransform.FindChild("go_Point");
                GameObject go_Point = point.gameObject ;

                // On a normal page, slot k takes point position k; on a mirrored page it takes
                // position 19 - k, so slot 0 uses position 19. Positions are shifted by -leftx in
                // x and +310 in y, and the clone copies its page's x scale.
                if (copymapTransformArr[index].localScale.x == 1)
                {
                    localPos.x = BY_GoldenMinerData.pointXArr[clone_index] - leftx;
                    localPos.y = BY_GoldenMinerData.pointYArr[clone_index] + 310;

                    curTransform.name = "point_" + i;
                }
                else
                {
                    localPos.x = BY_GoldenMinerData.pointXArr[20 - clone_index - 1] - leftx;
                    localPos.y = BY_GoldenMinerData.pointYArr[20 - clone_index - 1] + 310;

                    curTransform.name = "point_" + i;
                }
                curTransform.localPosition = localPos;
                curTransform.localScale = copymapTransformArr[index].localScale;

                GameObject role_CT = curTransform.FindChild("role_CT").gameObject;

                UILabel point_lb = point.FindChild("lb_Num").GetComponent<UILabel>();
                //序列号
                point_lb.text = (i + 1).ToString();

                curTransform.gameObject.SetActive(true);

                UISprite spr_Point = point.transform.FindChild("spr_Point").GetComponent<UISprite>();

                GameObject go_baoxiang = curTransform.FindChild("baoxiang_spr").gameObject;
                //关卡对象
                BY_MinerLevelBase levelObj = null;
                ///////获取关卡的等级
                int levelNum = BY_GoldenMinerData.GetLevelNumByIndex(i);

                if (levelNum > 0)
                {
                    levelObj = levelManage.GetLevelObjByNum(levelNum);
                }


                if (levelObj != null)
                {
                    //显示分三大块  已通关 未开放未通关 未开放
                    int isBeginType = 0;


                    // With isNewPass, passed points show stars and open unpassed points show the
                    // head. Without it, passed points show stars except the highest passed one,
                    // which shows the head, and every other point gets the plain look.
                    if (isNewPass)
                    {
                        if (levelObj.mIsPass > 0)
                        {
                            isBeginType = 1;
                        }
                        else if (levelObj.mIsOpen > 0 && levelObj.mIsPass == 0)
                        {
                            isBeginType = 2;
                        }
                    }
                    else
                    {
                        if( levelObj.mIsPass > 0 )
                        {
                            isBeginType = 1;
                        }

                        if( levelObj.mIsPass > 0 && i==levelListIndex )
                        {
                            isBeginType = 2 ;
                        }
                    }


                    GameObject[] star_arr = new GameObject[3];
                    for (int j = 0; j < 3; j++)
                    {
                        star_arr[j] = point.transform.FindChild("spr_star0" + (j + 1)).gameObject;
                    }

                    // The chest is hidden first and switched on again only in the plain branch,
                    // when the level has a box icon.
                    go_baoxiang.SetActive(false);
                    //已经通关之后 已通关 有星星
                    if (isBeginType == 1)
                    {
                        // Passed look: the passed point sprite, the label moved to (-4, 18), and
                        // one star per mLevelPassStar. For example, 2 shows the first two stars
                        // and hides the third.
                        PicLib.SetUISpriteByNum(spr_Point, "by_kg_dt_gq", true, 0, 0);

                        spr_Point.transform.localPosition = Vector3.zero;

                        Vector3 vp = point_lb.transform.localPosition;
                        vp.x = -4;
                        vp.y = 18;
                        point_lb.transform.localPosition = vp;

                        int starNum = levelObj.mLevelPassStar;

                        for (int j = 0; j < star_arr.Length; j++)
                        {
                            if (j < starNum)
                            {
                                star_arr[j].SetActive(true);

                            }
                            else
                            {
                                star_arr[j].SetActive(false);
                            }

                        }

                        // Only the final level, when it is also the highest passed level, keeps
                        // the head and halo after being passed. Every other passed point switches
                        // the shared halo off, so the halo ends up on whichever point switched it
                        // on last in fill order.
                        if (i == levelListIndex && i == BY_GoldenMinerData.GetAllLevelData().Count - 1) //通关的最后一关
                        {
                            //通关信息
                            role_CT.SetActive(true);
                            Animation ani = role_CT.GetComponent<Animation>();
                            if (!ani.IsPlaying("eff_role_CT"))
                            {
                                ani.Play("eff_role_CT");
                            }

                            vp = curTransform.localPosition;
                            vp.y += 35;
                            // The halo goes under the page transform, not under tf_parent. It
                            // moves with the page but is not among the children GetPointObjByNum
                            // scans.
                            go_MaxLevelAperture.transform.parent = copymap_transform.parent;
                            go_MaxLevelAperture.transform.localPosition = vp;
                            go_MaxLevelAperture.SetActive(true);

                            UITexture role_tex = role_CT.transform.FindChild("role_tex").GetComponent<UITexture>();
                            role_tex.mainTexture = mainHeadPicture;
                        }
                        else
                        {
                            go_MaxLevelAperture.SetActive(false);
                            role_CT.SetActive(false);
                        }
                    }
                    else if (isBeginType == 2)//下条新开放关卡 头像
                    {
                        // Next-level look: the challenge sprite, the head marker at role_spr_Pos1
                        // with its loop animation, the halo 35 units above the point, and all
                        // stars hidden.
                        PicLib.SetUISpriteByNum(spr_Point, "by_xxwf_tt_zztz_pot", true, 0, 0);

                        spr_Point.transform.localPosition = Vector3.zero;

                        //主角头像
                        role_CT.SetActive(true);
                        role_CT.transform.localPosition = role_spr_Pos1;

                        Vector3 vp = point_lb.transform.localPosition;
                        vp.x = -7;
                        vp.y = 13;
                        point_lb.transform.localPosition = vp;

                        //显示光圈
                        vp = curTransform.localPosition;
                        vp.y += 35;
                        go_MaxLevelAperture.transform.parent = copymap_transform.parent;
                        go_MaxLevelAperture.transform.localPosition = vp;
                        go_MaxLevelAperture.SetActive(true);

                        Animation ani = role_CT.GetComponent<Animation>();
                        // The loop starts only if it is not already playing, so a refill doesn't
                        // restart it.
                        if (!ani.IsPlaying("eff_role_CT"))
                        {
                            ani.Play("eff_role_CT");
                        }

                        UITexture role_tex = role_CT.transform.FindChild("role_tex").GetComponent<UITexture>();
                        role_tex.mainTexture = mainHeadPicture;
                        for (int j = 0; j < star_arr.Length; j++)
                        {
                            star_arr[j].SetActive(false);
                        }


                    }
                    else //其他已通关和未开放最后四个
                    {
                        // Plain look: a chest texture loaded from Common/texture when boxIcon is
                        // non-empty, a point sprite offset by (-4, -4), no head and no stars.
                        if (!levelObj.boxIcon.Equals(string.Empty))
                        {
                            Texture tempBaoxiang = PokerCommon.Util.AssetUtil.GetAsset(0, "Common/texture/" + levelObj.boxIcon) as Texture;
                            go_baoxiang.transform.FindChild("baoxiang").GetComponent<UITexture>().mainTexture = tempBaoxiang;

                            go_baoxiang.SetActive(true);
                        }

                        PicLib.SetUISpriteByNum(spr_Point, "by_kg_dt_gq2", true, 0, 0);

                        spr_Point.transform.localPosition = new Vector3(-4, -4, 0);

                        Vector3 vp = point_lb.transform.localPosition;
                        vp.x = -7;
                        vp.y = 13;
                        point_lb.transform.localPosition = vp;

                        role_CT.SetActive(false);


                        for (int j = 0; j < star_arr.Length; j++)
                        {
                            star_arr[j].SetActive(false);
                        }
                    }


					// The click handler is registered on the point button each time a level point
					// is laid out.
					AddClick(go_Point) ;
                }
            }




        }

        /// <summary>
        /// Moves the page in slot index to the middle by swapping every per-slot array with slot 1,
        /// then copies its page number. Even pages get x scale -1 and odd pages 1; for example,
        /// middle page 2 is mirrored and its neighbours 1 and 3 are normal. pageArr is not swapped;
        /// SetPage recomputes the side numbers. With index 1 the swaps change nothing, and the call
        /// only lays the current middle out again.
        /// </summary>
        private void SetMiddlePage(int index , bool isNewPass)
        {
            UITexture tempTexture = copymapTextureArr[index];
            copymapTextureArr[index] = copymapTextureArr[1];
            copymapTextureArr[1] = tempTexture;


            Transform tempTransform = copymapTransformArr[index];
            copymapTransformArr[index] = copymapTransformArr[1];
            copymapTransformArr[1] = tempTransform;


            BoxCollider temp = copymapBoxColliderArr[index];
            copymapBoxColliderArr[index] = copymapBoxColliderArr[1];
            copymapBoxColliderArr[1] = temp;

            Transform temp_parentTransform = parentArr[index];
            parentArr[index] = parentArr[1];
            parentArr[1] = temp_parentTransform;

            pageArr[1] = pageArr[index];

            if (pageArr[1] % 2 == 0)
            {
                copymapTextureArr[1].transform.localScale = new Vector3(-1, 1, 1);
                
            }
            else
            {
                copymapTextureArr[1].transform.localScale = Vector3.one ;
            }

            // SetPosition has to run after the swaps because it reads the new middle transform.
            // SetScale has to run before SetPoint because points copy their page's scale.
            SetPosition();
            SetScale();
            SetPage();
            SetPoint( isNewPass );

        }

        protected override void OnPress(GameObject go, bool state)
        {

            // On press down, outside animations, pressing any page texture makes it the middle
            // page. Pressing the current middle also lays its points out again with isNewPass
            // true.
            if (state)
            {
                if (isPlayStarAni || isPlayRoleHeadAni)
                {
                    return;
                }

                for (int i = 0; i < copymapTextureArr.Length; i++)
                {
                    if (go == copymapTextureArr[i].gameObject)
                    {
                        ////移动中心
                        SetMiddlePage(i , true);

                        break;
                    }
                }
            }
        }


        //隐藏 钻石 金币 点卷

        public void SetOtherInterface()
        {
            // Lifts the top bar above this panel and hides the bag, mode select, ranking panel and
            // island, saving the island's visibility.
            UI_Lb_Top.self.Panel.depth = gameObject.GetComponent<UIPanel>().depth + 8;

            if (Happy_BuYu.Lobby.UI_Bag.self != null)
            {
                Happy_BuYu.Lobby.UI_Bag.self.HideUI();
            }

            Happy_BuYu.Lobby.UI_ModeSelect.self.HideUI();

            if (Happy_BuYu.Lobby.UI_RankingPanel.self != null)
            {
                Happy_BuYu.Lobby.UI_RankingPanel.self.HideUI();
            }

            if (Happy_BuYu.Lobby.BY_LbIslandPanel.instance != null)
            {
                rememberIslandState = Happy_BuYu.Lobby.BY_LbIslandPanel.instance.m_goIsland.activeSelf;
                Happy_BuYu.Lobby.BY_LbIslandPanel.instance.m_goIsland.SetActive(false);
            }
            Happy_BuYu.Lobby.UI_Lb_Bottom.self.root_LB.gameObject.SetActive(false);
            Happy_BuYu.Lobby.UI_Lb_Bottom.self.root_AO.gameObject.SetActive(true);
            // The lists are replaced on each call and record only children active right now, so
            // ExitCopyMap restores just what the latest call hid or moved.
            hideList = new List<GameObject>();
            showList = new List<GameObject>();
            for (int i = 0; i < UI_Lb_Top.self.transform.childCount; i++)
            {

                Transform tf = UI_Lb_Top.self.transform.GetChild(i);

                // tm_Diamond, tm_Coupon and tm_TiLi stay visible and move to x = -235, -25 and
                // 185. tm_Diamond's old position is kept in rememberGoldVPos and restored from it,
                // and every other active child is switched off.
                if (tf.name.Equals("tm_Diamond"))
                {
                    rememberGoldVPos = tf.localPosition;
                    tf.localPosition = new Vector3(-235, tf.localPosition.y, tf.localPosition.z);
                    showList.Add(tf.gameObject);
                }
                else if (tf.name.Equals("tm_Coupon"))
                {
                    rememberDiamondVPos = tf.localPosition;
                    tf.localPosition = new Vector3(-25, tf.localPosition.y, tf.localPosition.z);
                    showList.Add(tf.gameObject);
                }
                else if (tf.name.Equals("tm_TiLi"))
                {
                    rememberDiamondVPos = tf.localPosition;
                    tf.localPosition = new Vector3(185, tf.localPosition.y, tf.localPosition.z);

                    UI_MinerEnergy.AddAO_TiLiClassToTiliObj(tf.gameObject);

                    showList.Add(tf.gameObject);
                }
                else if ((tf.gameObject.activeSelf))
                {
                    tf.gameObject.SetActive(false);
                    hideList.Add(tf.gameObject);
                }
            }

            // Refreshes the energy label only if the energy panel exists.
            if ( UI_MinerEnergy.self != null )
            {
                UI_MinerEnergy.self.SetTiLiUILabel () ;
            }
        }


        protected override void OnClick(GameObject go)
        {
            // Clicks are ignored while any animation runs. The exit button leaves the map,
            // destroys panels 193 and 194, and closes UI_GoldenMiner if present. A point button
            // opens the entry flow for its level.
            CPrint.printString("OnClick" + go.name);

            if (isPlayStarAni || isPlayRoleHeadAni)
            {
                return;
            }

            if (go == exitCopymapBtn.gameObject)
            {
                ExitCopyMap();
                Happy_BuYu.GlobalVO.UIManager.DestroyUI("193");
                Happy_BuYu.GlobalVO.UIManager.DestroyUI("194");

                if (UI_GoldenMiner.self != null)
                {
                    UI_GoldenMiner.self.CloseUI();
                }

                return;
            }
            else if (go.name.StartsWith("go_Point"))
            {
                
                Transform curTransform = go.transform.parent;

                // The level index is read after the last underscore in the parent clone's name.
                // For example, point_23 gives the zero-based index 23.
                int index = curTransform.name.LastIndexOf("_") + 1;
                curLevelIndex = int.Parse(curTransform.name.Substring(index, curTransform.name.Length - index));

                int levelNum = BY_GoldenMinerData.GetLevelNumByIndex(curLevelIndex);

                levelManage.SetCurLevelObjByNum(levelNum);

                //判断是否开放
                if( levelManage.curLevel.mIsOpen == 1 )
                {
                    // An open level also needs m_MinerAccumulateStar at or above its openCond. If
                    // it has them, panel 193 opens and the clone is remembered as enterLevelObj;
                    // otherwise panel 204 opens.
                    if (BY_GoldenMinerData.m_MinerAccumulateStar >= levelManage.curLevel.openCond )
                    {
                        Happy_BuYu.GlobalVO.UIManager.OpenUI("193", null) ;
                        enterLevelObj = curTransform.gameObject ;
                    }
                    else
                    {
                        Happy_BuYu.GlobalVO.UIManager.OpenUI("204", null) ;
                    }

                }
                else
                {
                    // A level that isn't open shows one of two inside messages, chosen by whether
                    // the index lies within the level list.
                    if (curLevelIndex < BY_GoldenMinerData.GetAllLevelData().Count )
                    {
                        InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_231"));
                    }
                    else
                    {
                        InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_232"));
                    }
                }
            }

        }
        //入口界面 通关之后 立即替换物体
        public void UpdateEnterLevelObjToNextLevelObj()
        {
            // Clears nextLevelObj after handing it over, so a second call in a row sets
            // enterLevelObj to null.
            enterLevelObj = nextLevelObj;
            nextLevelObj = null;
        }
        //通关后 执行 星星层更新
        public void CustomOverUpdatePoint()
        {
            //拿到基础map中的 星星
            enterLevelObj = GetPointObjByNum(levelManage.curLevel.levelNum);
            // Starts the post-pass sequence on the passed level's point, looked up by level
            // number. Stars up to mLevelPassStar are shown, and they animate only when the result
            // beats mPreviousStar. Each animated star gets a sound after its Delay time, or at
            // once if it has no Delay.
            Transform parent = enterLevelObj.transform;
            GameObject go_Point = parent.FindChild("go_Point").gameObject;
            GameObject[] starObjArr = new GameObject[3];
            //获取星星的父物的对应变换对象
            for (int i = 0; i < 3; i++)
            {
                starObjArr[i] = go_Point.transform.FindChild("spr_star0" + (i + 1)).gameObject;
            }
            //本次通关的星星数量
            int s = levelManage.curLevel.mLevelPassStar;
            CPrint.printError("本次星级：" + s);
            CPrint.printError("上次星级：" + levelManage.curLevel.mPreviousStar);

            if (s > 0)
            {
                for (int i = 0; i < 3; i++)
                {   
                    //如果当前星级数学 比 通关之前关卡的星级要大
                    if (i < s)
                    {
                        if (s > levelManage.curLevel.mPreviousStar) //上次通关星级 之前通关关卡小于本次通关关卡的星级 有新纪录 执行动画
                        {
                            //动画有时候会消失  用代码控制动画开始播放   动画播放时间 0.8秒
                            starObjArr[i].GetComponent<Animation>().enabled = true;   // 获取动画片段
                            //获取延迟播放 获取延迟片段
                            Delay delay = starObjArr[i].GetComponent<Delay>();

                            //延迟播放音效
                            if (delay != null)
                            {
                                delay.enabled = true;
                                // One sound is scheduled per animated star, so three stars give
                                // three sounds.
                                Invoke("playMusic", delay.delayTime);
                            }
                            else
                            {
                                Invoke("playMusic", 0f);
                            }

                            starObjArr[i].transform.FindChild("eff_UI_star").gameObject.SetActive(true);
                        }

                        starObjArr[i].SetActive(true);
                    }
                    else
                    {
                        starObjArr[i].SetActive(false);
                    }
                }
            }
            if (s > 0)
            {
                int starDelay = 0 ; // 多星星播放延时
                // A new record waits 0.8 s before PlayStarOverCallBack, or 1.1 s with three stars.
                // Without a new record, PlayCurPointCTAni runs at once. With zero stars, nothing
                // more runs.
                if (s > levelManage.curLevel.mPreviousStar && s == 3) // 播放动画
                {
                    starDelay = 1 ; //星星动画延时
                }

                if (s > levelManage.curLevel.mPreviousStar)
                {
                    // Raised before the Invoke, so input stays blocked until the callback clears
                    // it.
                    isPlayStarAni = true;

                    Invoke("PlayStarOverCallBack", 0.8f + 0.3f * starDelay);
                }
                else
                {
                    self.PlayCurPointCTAni();
                }
            }
        }
        //播放音效函数
        private void playMusic()
        {
            // Called by name through Invoke, so renaming it silences the star sounds.
            PokerCommon.Music.MusicManage.PlayMusicByNum("goldlobystar", -1)  ;
        }

        //播放星级结束函数
        public void PlayStarOverCallBack()
        {
            // Runs after the star animation. It restores the passed look on enterLevelObj and
            // switches off the star animations, Delay scripts and effects turned on in
            // CustomOverUpdatePoint.
            Transform parent = enterLevelObj.transform;
            GameObject go_Point = parent.FindChild("go_Point").gameObject;
            //关卡当前对象
            UISprite spr_Point = go_Point.transform.FindChild("spr_Point").GetComponent<UISprite>();
            Transform lb_Num = go_Point.transform.FindChild("lb_Num");
            PicLib.SetUISpriteByNum(spr_Point, "by_kg_dt_gq", true, 0, 0);

            spr_Point.transform.localPosition = Vector3.zero;

            Vector3 vp = Vector3.zero;
            vp.x = -4;
            vp.y = 18;
            lb_Num.localPosition = vp;
            GameObject object_star;
            //清空物件的动画
            for (int i = 0; i < 3; i++)
            {
                object_star = go_Point.transform.FindChild("spr_star0" + (i + 1)).gameObject;
                object_star.GetComponent<Animation>().enabled = false;
                //播放结束清除延迟脚本
                if (object_star.GetComponent<Delay>() != null)
                {
                    object_star.GetComponent<Delay>().enabled = false;
                }
                object_star.transform.FindChild("eff_UI_star").gameObject.SetActive(false);
            }
            CPrint.printError("刷新数量：" + refreshCount);
            //跳入下一关
            if (refreshCount > 1)
            {
                // When refreshCount is above 1, the head leaves this point. nextLevelObj becomes
                // the point after the highest passed level, the go animation plays, and
                // PlayRoleHeadGoOverCallBack follows 1 s later.
                nextLevelObj = GetPointObjByNum(BY_GoldenMinerData.m_MinerPassMaxLevelNum + 1);

                //播放主角入下一关动画
                GameObject role_light = parent.FindChild("eff_role_light").gameObject;
                role_light.SetActive(true);

                GameObject role_CT = parent.FindChild("role_CT").gameObject;
                Animation role_ani = role_CT.GetComponent<Animation>();
                role_ani.Play("eff_role_go");
                // Raised here, before isPlayStarAni is cleared below, so there is no moment when
                // input is accepted between the two steps.
                isPlayRoleHeadAni = true;
                Invoke("PlayRoleHeadGoOverCallBack", 1f);
            }
            else
            {
                self.PlayCurPointCTAni();
            }

            isPlayStarAni = false;
        }
        //播放主角结束函数
        public void PlayRoleHeadGoOverCallBack()
        {
            //设置主角头像不显示
            GameObject role_CT = enterLevelObj.transform.FindChild("role_CT").gameObject;
            // Runs after the head has moved: hides the head and the light on the passed point.
            role_CT.SetActive(false);

            PokerCommon.Music.MusicManage.PlayMusicByNum("goldup", -1);

            enterLevelObj.transform.FindChild("eff_role_light").gameObject.SetActive(false);
            //关卡编号极限 关卡最大值 关卡当前之前关卡的最大位置
            int levelListIndex = BY_GoldenMinerData.GetLevelIndexByNum(BY_GoldenMinerData.m_MinerPassMaxLevelNum);
            CPrint.printError("最后一关：" + (levelListIndex == BY_GoldenMinerData.GetAllLevelData().Count - 1));
            // If the highest passed level is the final one, the head reappears on this same point
            // with the halo. Otherwise it appears on nextLevelObj, which is restyled as the next
            // level and loses its chest. Both paths play the appear animation with the loop queued
            // after it.
            if ( levelListIndex == BY_GoldenMinerData.GetAllLevelData().Count -1 )
            {
                role_CT.SetActive(true);
                role_CT.GetComponent<UISprite>().alpha = 255;
                Animation role_ani = role_CT.GetComponent<Animation>();

                role_ani.Play("eff_role_chuxian");
                role_ani.PlayQueued("eff_role_CT");

                Vector3 vp = enterLevelObj.transform.localPosition;
                vp.y += 35;
                // enterLevelObj sits under tf_parent, so parent.parent is the page transform, the
                // same place SetPagePoint puts the halo.
                go_MaxLevelAperture.transform.parent = enterLevelObj.transform.parent.parent;
                go_MaxLevelAperture.transform.localPosition = vp;
                go_MaxLevelAperture.SetActive(true);
            }
            else
            {
                GameObject go_Point = nextLevelObj.transform.FindChild("go_Point").gameObject;
                //关卡当前对象
                UISprite spr_Point = go_Point.transform.FindChild("spr_Point").GetComponent<UISprite>();

                GameObject next_role_CT = nextLevelObj.transform.FindChild("role_CT").gameObject;
                UITexture role_tex = next_role_CT.transform.FindChild("role_tex").GetComponent<UITexture>();
                role_tex.mainTexture = mainHeadPicture;

                GameObject role_light = nextLevelObj.transform.FindChild("eff_role_light").gameObject;
                role_light.SetActive(true);

                next_role_CT.GetComponent<UISprite>().alpha = 255;
                next_role_CT.SetActive(true);
                Animation role_ani = next_role_CT.GetComponent<Animation>();
                role_ani.Play("eff_role_chuxian");
                role_ani.PlayQueued("eff_role_CT");

                Transform lb_Num = go_Point.transform.FindChild("lb_Num");
                Vector3 vp = Vector3.zero;
                vp.x = -7;
                vp.y = 13;
                lb_Num.localPosition = vp;
                
                PicLib.SetUISpriteByNum(spr_Point, "by_xxwf_tt_zztz_pot", true, 0, 0);

                spr_Point.transform.localPosition = Vector3.zero;

                //显示光圈
                vp = nextLevelObj.transform.localPosition;
                vp.y += 35;
                go_MaxLevelAperture.transform.parent = nextLevelObj.transform.parent.parent;
                go_MaxLevelAperture.transform.localPosition = vp;
                go_MaxLevelAperture.SetActive(true);

                nextLevelObj.transform.FindChild("baoxiang_spr").gameObject.SetActive(false);


            }



            // The final step runs 1 s later in both branches.
            Invoke("PlayNewRecordAniOverCallBack", 1f);
        }
        //播放新纪录动画函数
        public void PlayNewRecordAniOverCallBack()
        {
            // Ends the sequence. If a next point exists and an award is pending, the award opens
            // after 1 s and input unlocks after 2 s, and the sound is skipped. Without an award,
            // the next level's entry panel is offered. In every other path, input unlocks after
            // 0.5 s.
            CPrint.printError("下个关卡：" + nextLevelObj);
            if (nextLevelObj != null)
            {
                nextLevelObj.transform.FindChild("eff_role_light").gameObject.SetActive(false);
                if (Happy_BuYu.Lobby.UI_ShowAwardUI05.AwardData != null)
                {
                    Invoke("OpenAward", 1f);

                    Invoke("DelayControl", 2f);
                    return;
                }
                else
                {
                    OpenNextEntryAlert();
                }
            }

            PokerCommon.Music.MusicManage.PlayMusicByNum("goldup", -1);



            Invoke("DelayControl", 0.5f);

        }

        void OpenAward()
        {
            // The static award data is cleared before panel 198 opens, so the award is consumed
            // once and the award path is not taken again until new data arrives.
            Happy_BuYu.Lobby.UI_ShowAwardUI05.ExParam exParam = new Happy_BuYu.Lobby.UI_ShowAwardUI05.ExParam ();
            exParam.arr_Award = Happy_BuYu.Lobby.UI_ShowAwardUI05.AwardData;
            exParam.fromType = Happy_BuYu.Lobby.UI_ShowAwardUI05.FromType.FromType_MinerMap;
            Happy_BuYu.Lobby.UI_ShowAwardUI05.AwardData = null;
            Happy_BuYu.GlobalVO.UIManager.OpenUI("198", exParam);
        }

        public void DelayControl()
        {
            // Clears only the head-move flag. It is called by name through Invoke.
            isPlayRoleHeadAni = false;
        }

        public void PlayCurPointCTAni()
        {
            // Shows the head on the point after the highest passed level and plays its loop.
            // Nothing happens when that point is not found, for example when the number is past
            // the level list or its page is in no valid slot.
            GameObject targetObj = GetPointObjByNum(BY_GoldenMinerData.m_MinerPassMaxLevelNum + 1);
            if (targetObj != null)
            {
                GameObject role_CT = targetObj.transform.FindChild("role_CT").gameObject;
                role_CT.SetActive(true);
                Animation role_ani = role_CT.GetComponent<Animation>();
                role_ani.Play("eff_role_CT");
            }
        }

        public GameObject GetPointObjByNum(int num)
        {
            // Finds a point clone by one-based position: child point_i matches num = i + 1. It
            // returns null when num exceeds the loaded level count or no clone on a valid slot
            // matches. Every child of tf_parent must end in a number after its last underscore, or
            // int.Parse throws.
            BY_MinerLevelBase levelObj = null;
            GameObject targetObj = null;
            if (num <= levelManage.lisLevels.Count)
            {
                /////////////////////关卡对象
                int index = BY_GoldenMinerData.GetLevelIndexByNum(num);
                levelObj = levelManage.lisLevels[index];

                for (int i = 0; i < parentArr.Length; i++)
                {
                    // Like SetPagePoint this skips page 0, whose parent may still hold clones from
                    // an earlier layout. Only the child's parsed name is trusted.
                    if (pageArr[i] <= 0 || pageArr[i] > customPageMax)
                    {
                        continue;
                    }

                    for (int j = 0; j < parentArr[i].childCount; j++)
                    {
                        string name = parentArr[i].GetChild(j).name;
                        int index01 = name.LastIndexOf("_") + 1;
                        int curNum = int.Parse(name.Substring(index01, name.Length - index01)) + 1;

                        if (curNum == num)
                        {
                            targetObj = parentArr[i].GetChild(j).gameObject;
                            break;
                        }
                    }
                    if (targetObj != null)
                    {
                        break;
                    }
                }

            }

            return targetObj;
        }

        public void OpenNextEntryAlert()
        {
            // curLevelIndex advances in place even when the new level number is 0 or less. In that
            // case curLevel and enterLevelObj stay unchanged, and the star check below uses the
            // previous level.
            int levelNum = BY_GoldenMinerData.GetLevelNumByIndex( curLevelIndex += 1 );
            if (levelNum > 0)
            {
                levelManage.curLevel = levelManage.GetLevelObjByNum(levelNum);

                UpdateEnterLevelObjToNextLevelObj();
            }
            if (BY_GoldenMinerData.m_MinerAccumulateStar >= levelManage.curLevel.openCond )
            {
                Happy_BuYu.GlobalVO.UIManager.OpenUI("193", null) ;
            }
        }

        /// <summary>
        /// Resets the three pages and centres the map on the level to play next. It first lays out
        /// pages 1 and 2 from leftx, measures where the target point lands on screen, then shifts
        /// the middle page so the point sits near screen centre within the drag limits. Finally it
        /// lays the middle out again with the target page number.
        /// </summary>
        public void MoveToMaxLevelPos(bool isSetPoint)
        {
            //初始化 各个关卡按钮 所对应的 声称关卡按钮的坐标x轴 和缩放  
            //关卡父对象  关卡辅助对象列表  复制地图的 缩放正负1  nowpageArr 植  上一关
            copymapTextureArr[0] = copymapTexture;
            copymapTextureArr[1] = copymapTexture02;
            copymapTextureArr[2] = copymapTexture03;

            for (int i = 0; i < copymapTextureArr.Length; i++)
            {
                copymapTransformArr[i] = copymapTextureArr[i].transform;
                
                copymapBoxColliderArr[i] = copymapTextureArr[i].GetComponent<BoxCollider>();
                //关卡父对象
                parentArr[i] = copymapTransformArr[i].FindChild("tf_parent");
                /////当前地图关卡显示 所属深度
                parentArr[i].GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 6;
                //辅助关卡显示对象 字典  改按钮对应改按钮下的 辅助显示物体列表
                //辅助关卡显示对象 字典  改按钮对应改按钮下的 辅助显示物体列表
                //藏起来的辅助描述层 是指哪一些没有显示出来的关卡 隐藏的辅助来描述 
                //将去创建 辅助显示的对象 字典   map
                if (!pointDictionary.ContainsKey(copymapTextureArr[i]))
                {
                    // Each texture gets its clone list once; later calls reuse it.
                    pointDictionary.Add(copymapTextureArr[i], new List<GameObject>());
                }
                //页数赋值
                pageArr[i] = i + 1;
            }
            //复制地图的宽度
            copymapTexture_w = copymapTexture.width;
            //每个界面的关卡数量 
            pageCount = BY_GoldenMinerData.pointXArr.Length;

            Vector3 vp;
            vp.y = 0;
            vp.z = 0;
            //初始地图位置  middle 赋值数据
            for (int i = 0; i < copymapTransformArr.Length; i++)
            {
                // Pages start end to end from leftx: leftx, leftx + w, leftx + 2w.
                vp.x = leftx + copymapTexture_w * i;

                copymapTransformArr[i].localPosition = vp;
            }

            //总关卡数量
            int levelCount = BY_GoldenMinerData.GetAllLevelData().Count;
            //自定义一个最大关卡数量 
            customPageMax =  levelCount % pageCount == 0 ? levelCount / pageCount : levelCount / pageCount + 1 ; 
            //自定义的最大关卡地图坐标值
            rightx = leftx - (copymapTexture_w - BY_GlobalData.w_Screen) + 720 * BY_GlobalData.w_Screen / BY_GlobalData.h_Screen - BY_GlobalData.w_Screen;
            //设置中间界面显示关卡
            SetMiddlePage(0 , isSetPoint);
            //设置软件打开时 当前关卡显示 在中间的位置
            int nowPage = 0;
            // The target is the level after the highest passed one, with a negative lookup treated
            // as index 0. When the highest passed level is the final one, that level itself is the
            // target.
            int levelListIndex = BY_GoldenMinerData.GetLevelIndexByNum( BY_GoldenMinerData.m_MinerPassMaxLevelNum );
            if (levelListIndex != BY_GoldenMinerData.GetAllLevelData().Count - 1)
            {
                nowPage = BY_GoldenMinerData.GetLevelIndexByNum(BY_GoldenMinerData.m_MinerPassMaxLevelNum + 1 );
                if (nowPage < 0)
                {
                    nowPage = 0;
                }
            }
            else
            {
                nowPage = levelListIndex;
            }

            // For example, target index 25 at 20 per page gives middle page 2 and clone slot 5.
            pageArr[1] = nowPage / pageCount + 1;
            pageArr[0] = pageArr[1] - 1;

            // The slot is read from the clones the first SetMiddlePage call built for page 1 on
            // the middle texture. At that point the middle page sits at leftx.
            GameObject gameObj = pointDictionary[copymapTextureArr[1]][nowPage % pageCount];

            vp.y = 0;
            vp.z = 0;
            // Because the page sits at leftx, subtracting the point's screen offset from half the
            // screen width brings it to the centre, minus 10.
            vp.x = leftx - (Tools.GetWidgetScreenPos( gameObj.transform ).x - BY_GlobalData.w_Screen/2 ) -10 ;

            //中心区域的 设置关卡对象 比较尴尬设置  前后区域关卡也在方便
            if (pageArr[0] <= 0 && vp.x > leftx)
            {
                vp.x = leftx;
            }

            if (pageArr[1] >= customPageMax && vp.x < rightx)
            {
                vp.x = rightx;
            }
            // Clamped the same way as in OnDrag before the final layout.
            copymapTransformArr[1].localPosition = vp;

            // Index 1 leaves the slots in place and lays out all three pages around the new middle
            // page number.
            SetMiddlePage(1 , isSetPoint);
            
        }

        public void ExitCopyMap()
        {
            // Does nothing during animations. In map state, it restores the top-bar depth,
            // positions and hidden children and shows the bottom bar, ranking panel (opening panel
            // 143 if it is absent), mode select and island. It also hides the energy alert and
            // panel 193, deactivates the map, and returns to mode select on the copy-map entry. In
            // the alert state it hides 193 and goes back to map state; in prop choice it only
            // hides 194.
            if (isPlayStarAni || isPlayRoleHeadAni)
            {
                return;
            }

            if (curMapState == MapState.MAPSTATE_MAP) //在关卡地图界面
            {
                //界面关闭
                UI_Lb_Top.self.Panel.depth = uiTopDepth;

                Happy_BuYu.Lobby.UI_Lb_Bottom.self.ShowUI(null);

                if (Happy_BuYu.Lobby.UI_RankingPanel.self != null)
                {
                    Happy_BuYu.Lobby.UI_RankingPanel.self.gameObject.SetActive(true);
                }
                else
                {
                    UIManager.OpenUI("143");
                }

                for (int i = 0; i < showList.Count; i++)
                {
                    Transform tf = showList[i].transform;

                    if (tf.name.Equals("tm_Diamond"))
                    {
                        tf.localPosition = rememberGoldVPos;
                    }
                    else if (tf.name.Equals("tm_Coupon"))
                    {
                        tf.localPosition = rememberDiamondVPos;
                    }
                    else if (tf.name.Equals("tm_TiLi"))
                    {
                        // tm_TiLi is not moved back; the energy panel hides it instead.
                        UI_MinerEnergy.self.HideTiLi();
                    }
                }

                for (int i = 0; i < hideList.Count; i++)
                {
                    Transform tf = hideList[i].transform;

                    tf.gameObject.SetActive(true);
                }


                Happy_BuYu.Lobby.UI_ModeSelect.self.ShowUI(null);

                if (Happy_BuYu.Lobby.BY_LbIslandPanel.instance != null)
                {
                    Happy_BuYu.Lobby.BY_LbIslandPanel.instance.m_goIsland.SetActive(rememberIslandState);
                }

                if( UI_MinerEnergy.self != null )
                {
                    UI_MinerEnergy.self.HideTiLiCountDownAlert () ;
                }




                Happy_BuYu.GlobalVO.UIManager.HideUI("193");
                gameObject.SetActive(false);
                //关卡
                Happy_BuYu.Lobby.UI_ModeSelect.index_ModeSelected = Happy_BuYu.Lobby.UI_ModeSelect.ModeIndex.Index_CopyMap;
                Happy_BuYu.Lobby.UI_ModeSelect.BackToModeSelect();
            }
            else if (curMapState == MapState.MAPSTATE_ENTRYALERT)    //入口提示状态
            {
                Happy_BuYu.GlobalVO.UIManager.HideUI("193");

                exitCopymapBtn.gameObject.SetActive(true);

                curMapState = MapState.MAPSTATE_MAP;
            }
            else if (curMapState == MapState.MAPSTATE_CHOICEPROP)   //关卡道具选择
            {
                Happy_BuYu.GlobalVO.UIManager.HideUI("194");
            }
        }
        //退出游戏面板 激活按钮
        public void activeExitGame()
        {
            // Returns from panel 169 to the map. It shows the exit button, sets map state, hides
            // the lobby parts again, restarts the head loop on the next level, and activates the
            // panel.
            Happy_BuYu.GlobalVO.UIManager.HideUI("169");
            exitCopymapBtn.gameObject.SetActive(true);

            curMapState = MapState.MAPSTATE_MAP;

            SetOtherInterface();
            PlayCurPointCTAni();

            gameObject.SetActive(true);
        }
    }

}
