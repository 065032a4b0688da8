/*
 * Shows the level-cleared window of the miner game and the share panel inside it. ShowUI needs
 * Awake to have run, because Awake sets the static self and caches every child node by path.
 * ShowUI returns early if the window is already active; otherwise it hides the share panel, stores
 * the first-clear flag and schedules UpdateInfo by name. UpdateInfo fills the buttons, labels and
 * stars from the current map level and the lobby top bar, then activates this window and the
 * game's second panel. OnClick sends the user back to the map, or starts a timeline share request
 * or a square screen capture.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Music;

namespace Happy_BuYu.Miner
{
    public class UI_MinerWin : MonoBehaviour
    {
        const string TAG = "UI_MinerWin";

        /// <summary>
        /// Set in Awake; ShowUI reads it without a check, so calling ShowUI before this object has
        /// awoken throws.
        /// </summary>
        public static UI_MinerWin self;

        private GameObject root_PassRound;
        private GameObject btn_Next;
        private GameObject btn_Share;
        private GameObject btn_Share1;//微信好友
        private GameObject btn_Share2;//朋友圈
        private GameObject btn_Close;
        private GameObject box;

        private UILabel lab_Next_libpub;
        private UILabel lab_Share_libpub;
        private UISprite spr_Share1Text;
        private UISprite spr_Share2Text;
        private UITexture tex_Congratulate;//恭喜过关
        private UISprite spr_1, spr_2;
        private UISprite spr_icon1, spr_icon2;
        
        private GameObject panel_FenXiang;//分享界面
        private Transform tm_ShareBg;//分享背景
        private GameObject btn_ShareClose;

        private UITexture headText;
        private UILabel lab_Name, lab_ID, lab_Level;

        private UILabel click_tips_lab;
        private UILabel lab_CustomNum;
        private UILabel lab_score;
        private bool isFirst;

        public static void ShowUI(bool isFirst)
        {
            // Skips repeat calls while the window is showing, so the music does not play twice and
            // UpdateInfo is not scheduled again.
            if (self.gameObject.activeSelf)
            {
                return;
            }

            self.panel_FenXiang.SetActive( false );
            self.isFirst = isFirst;

            // Called by name through Invoke, so renaming UpdateInfo breaks this without a compile
            // error.
            self.Invoke("UpdateInfo", 0f);
            
            MusicManage.PlayMusicByNum("goldwin");
        }
        /// <summary>
        /// Set to 0 when the first share-panel button is pressed and to 1 for the second.
        /// </summary>
        int act = 0;
        UILabel lb_LevelNote;
        /// <summary>
        /// Three star sprites, filled in Awake from star_1 to star_3.
        /// </summary>
        private UISprite[] spr_starArr = new UISprite[3];
        private void Awake()
        {
            self = this;

            // Every lookup uses a fixed child path, so renaming a node in the prefab leaves
            // FindChild null and Awake throws.
            root_PassRound = transform.FindChild("root_PassRound").gameObject;
            btn_Next = transform.FindChild("root_PassRound/UI_btn_Next").gameObject;
            lab_Next_libpub = btn_Next.transform.FindChild("lab_Next_libpub").GetComponent<UILabel>();
            BY_MinerTools.AddClick(btn_Next, OnClick);
            // The scale-on-press effect is turned off on each button wired here.
            btn_Next.GetComponent<UIButtonScale>().enabled = false;

            box = transform.FindChild("root_PassRound/box").gameObject;
            // The box behaves as a second Next button; OnClick treats it the same way.
            BY_MinerTools.AddClick(box, OnClick);

            
            tex_Congratulate = transform.FindChild("root_PassRound/UI_texture/gxgg/Sprite").GetComponent<UITexture>();
            lb_LevelNote = transform.FindChild("root_PassRound/UI_texture/di/guanka/di_guan").GetComponent<UILabel>();

            btn_Share = transform.FindChild("root_PassRound/UI_btn_Share").gameObject;
            BY_MinerTools.AddClick(btn_Share, OnClick);
            btn_Share.GetComponent<UIButtonScale>().enabled = false;
            lab_Share_libpub = btn_Share.transform.FindChild("lab_Share_libpub").GetComponent<UILabel>();

            panel_FenXiang = transform.FindChild("panel_FenXiang").gameObject;
            tm_ShareBg = transform.FindChild("panel_FenXiang/Texture");
            btn_ShareClose = panel_FenXiang.transform.FindChild("btn_Close").gameObject;
            BY_MinerTools.AddClick(btn_ShareClose, OnClick);
            btn_ShareClose.GetComponent<UIButtonScale>().enabled = false;

            btn_Share1 = transform.FindChild("panel_FenXiang/UI_btn_Share1").gameObject;
            BY_MinerTools.AddClick(btn_Share1, OnClick);
            btn_Share1.GetComponent<UIButtonScale>().enabled = false;
            spr_Share1Text = btn_Share1.transform.FindChild("Sprite/Sprite").GetComponent<UISprite>();
            spr_icon1 = btn_Share1.transform.FindChild("Sprite/spr_icon1").GetComponent<UISprite>();

            btn_Share2 = transform.FindChild("panel_FenXiang/UI_btn_Share2").gameObject;
            BY_MinerTools.AddClick(btn_Share2, OnClick);
            btn_Share2.GetComponent<UIButtonScale>().enabled = false;
            spr_Share2Text = btn_Share2.transform.FindChild("Sprite/Sprite").GetComponent<UISprite>();
            spr_icon2 = btn_Share2.transform.FindChild("Sprite/spr_icon2").GetComponent<UISprite>();
            spr_1 = transform.FindChild("panel_FenXiang/spr_1").GetComponent<UISprite>();
            spr_2 = transform.FindChild("panel_FenXiang/spr_2").GetComponent<UISprite>();
            

            headText = panel_FenXiang.transform.FindChild("Texture/headText").GetComponent<UITexture>();
            lab_Name = panel_FenXiang.transform.FindChild("Texture/lab_Name").GetComponent<UILabel>();
            lab_ID = panel_FenXiang.transform.FindChild("Texture/lab_ID").GetComponent<UILabel>();
            lab_Level = panel_FenXiang.transform.FindChild("Texture/lab_Level").GetComponent<UILabel>();

            click_tips_lab = transform.FindChild("root_PassRound/click_tips_lab").GetComponent<UILabel>();
            click_tips_lab.text = TextLib.GetText("alert_684");

            for (int i = 0; i < spr_starArr.Length; i++)
            {
                spr_starArr[i] = transform.FindChild("root_PassRound/UI_texture/star_all/star_" + (i + 1)).GetComponent<UISprite>();
            }
       
            lab_CustomNum = transform.FindChild("root_PassRound/UI_texture/di/guanka/lab").GetComponent<UILabel>();
            lab_score = transform.FindChild("root_PassRound/UI_texture/fenshu/Label").GetComponent<UILabel>();


            PicLib.SetUITextureByNum(tex_Congratulate, "by_xxwf_v_gx", true);

            lb_LevelNote.text = TextLib.GetText("alert_601");

        }

        private void OnClick(GameObject go)
        {
            // Both branches hide this window, switch the map state to its map view, show the exit
            // button and refresh points. Only the first-clear branch also moves the map to the max
            // level position first.
            if (go == btn_Next || go == box)
            {

                UI_GoldenMiner.self.panel_Second.gameObject.SetActive( false );
                UIManager.HideUI("169");
                if (isFirst)
                {
                     UI_MinerMap.self.SetOtherInterface();
                     UI_GoldenMiner.self.panel_Second.gameObject.SetActive( false );
                    
                    UI_MinerMap.self.curMapState = UI_MinerMap.MapState.MAPSTATE_MAP;
                    (UI_MinerMap.self.exitCopymapBtn).gameObject.SetActive(true);
                    (UI_MinerMap.self).gameObject.SetActive(true);
                  
                    
                    gameObject.SetActive( false );
                    UI_MinerMap.self.MoveToMaxLevelPos(false);
                    UI_MinerMap.self.CustomOverUpdatePoint();
                }
                else
                {
                     UI_MinerMap.self.SetOtherInterface();
                     (UI_MinerMap.self).gameObject.SetActive(true);
                     UI_GoldenMiner.self.panel_Second.gameObject.SetActive( false );
                     UI_MinerMap.self.curMapState = UI_MinerMap.MapState.MAPSTATE_MAP;
                     (UI_MinerMap.self.exitCopymapBtn).gameObject.SetActive(true);
                     gameObject.SetActive( false );
                     UI_MinerMap.self.CustomOverUpdatePoint();
                }
            }
            else if (go == btn_Share)
            {
                // When this global flag is set, a confirmation alert appears and the request is
                // sent only from its callback. Otherwise it is sent at once.
                if (BY_GlobalData.g_bLineVerify)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_686"), null, delegate { SendTimelineShareReq(); }, false, null, 0, null, true);
                }
                else
                {
                    SendTimelineShareReq();
                }
                
            }
            else if(go == btn_Share1 || go == btn_Share2)
            {
                if (go == btn_Share1)
                {
                    //微信好友
                    act = 0;
                }
                else
                {
                    //朋友圈
                    act = 1;
                }

                UITexture shareText = panel_FenXiang.transform.FindChild("Texture/shareText").GetComponent<UITexture>();
                // The capture is written to the capture save path with "1.png" appended.
                string savePath = ScreenCapture.GetScreenCaptureSavePath() + 1 + ".png";

                // The capture is a square whose side is the smaller of 392/1200 of the screen
                // width and 392/720 of the height. It is centred and then shifted by 35/720 of the
                // height. For a 1200x720 screen: side 392, x = 600 - 196 = 404, y = 360 - 196 + 35
                // = 199.
                float widthSize = BY_GlobalData.w_Screen * 392 / 1200;
                float heightSize = BY_GlobalData.h_Screen * 392 / 720;
                float size = Mathf.Min(widthSize, heightSize);
                float posY = BY_GlobalData.h_Screen / 2 - size / 2f + BY_GlobalData.h_Screen * 35 / 720;

                // Runs as a coroutine on this object. The captured bytes go to CallBack_Share,
                // which only logs their length.
                StartCoroutine(ScreenCapture.CaptureByRect(shareText, new Rect(BY_GlobalData.w_Screen / 2 - size / 2f, posY, size, size), CallBack_Share, 1, savePath));
            }
            else if (go == btn_ShareClose)
            {
                panel_FenXiang.SetActive(false);
            }
        }

        private void SendTimelineShareReq()
        {
            
            // Hiding the button allows one request per showing. UpdateInfo shows the button again
            // the next time the window opens, if the share condition holds.
            btn_Share.SetActive(false);

            BY_LbHttpMsgReq.SendTimelineShareReq(TextLib.GetText("alert_686"));

            BY_LbTipsPanel.self.DisplayMainTips(TextLib.GetText("alert_681"));
        }

        /// <summary>
        /// Opens the share panel, shows both the Next and Share buttons again, sizes the game
        /// texture to its pixel size and logs the byte count.
        /// </summary>
        void CallBack_ScreenCapture(byte[] data)
        {
            
            panel_FenXiang.SetActive(true);

           
            
            btn_Next.SetActive(true);
            btn_Share.SetActive(true);

            UITexture shareText = panel_FenXiang.transform.FindChild("Texture/gameText").GetComponent<UITexture>();
            shareText.MakePixelPerfect();

            CPrint.printString("UI_MinerWindata=" + data.Length);
        }

        void CallBack_Share(byte[] data)
        {
            CPrint.printString("UI_MinerWindata=" + data.Length);
        }

        private void UpdateInfo()
        {
            // A first clear and a repeat clear use different text keys for the Next button label.
            if (isFirst)
            {
                lab_Next_libpub.text = TextLib.GetText("button_text_026");
            }
            else
            {
                lab_Next_libpub.text = TextLib.GetText("alert_001");
            }
           
            lab_Share_libpub.text = TextLib.GetText("button_text_012");

            // The share layout is used only when the global id equals the string "4" and the
            // latest star count is at least 3. In that layout Next is hidden and Share takes the
            // slot at (0, -83, -4). In the other layout Next takes that slot and Share is hidden.
            if (BY_GlobalData.g_pid == (4 + "") && UI_MinerMap.self.levelManage.curLevel.latelyStar >= 3)
            {
                PicLib.SetUISpriteByNum(spr_Share1Text, "by_kg_cccg_btn_xt_wxhy", true);
                PicLib.SetUISpriteByNum(spr_Share2Text, "by_kg_cccg_btn_xt_pyq", true);
                PicLib.SetUISpriteByNum(spr_icon1, "by_hy_yq_icon_wxhy");
                PicLib.SetUISpriteByNum(spr_icon2, "by_lobby_hb_fhb-icon");
                
                click_tips_lab.gameObject.SetActive(true);

                btn_Next.SetActive(false);
                btn_Share.SetActive(true);

                btn_Share.transform.localPosition = new Vector3(0, -83, -4);
            }
            else
            {
                click_tips_lab.gameObject.SetActive(false);
                btn_Next.transform.localPosition = new Vector3(0, -83, -4);
                btn_Next.SetActive(true);
                btn_Share.SetActive(false);
            }

            // Head image and name are copied from the lobby top bar; the ID is a text prefix
            // followed by the user id.
            headText.mainTexture = UI_Lb_Top.self.tex_RoleHead.mainTexture;
            lab_Name.text = UI_Lb_Top.self.lab_Name.text;
            lab_ID.text = TextLib.GetText("alert_573") + BY_GlobalData.m_iUserId;

            // The same level number is written to both the share card and the result panel.
            lab_Level.text = UI_MinerMap.self.levelManage.curLevel.levelNum + "";
             
            lab_CustomNum.text = UI_MinerMap.self.levelManage.curLevel.levelNum + "";

            // Worked case with starTemp = 2: star 0 plays goldstar at once, star 1 invokes
            // playMusic1 after 0.1 s, and star 2 is hidden. With 3 stars, playMusic2 also runs
            // after 0.2 s. Method names are built as "playMusic" + i, so only indices 1 and 2 have
            // a matching method.
            int starTemp = UI_MinerMap.self.levelManage.curLevel.latelyStar;
            for (int i = 0; i < spr_starArr.Length; i++)
            {
                if (i < starTemp)
                {
                    if (i == 0)
                        MusicManage.PlayMusicByNum("goldstar");
                    else
                        Invoke("playMusic" + i, i * 0.1f);
                    spr_starArr[i].gameObject.SetActive(true);
                }
                else
                {
                    spr_starArr[i].gameObject.SetActive(false);
                }
            }
            // The window becomes active only here, not in ShowUI. Two ShowUI calls before this
            // runs therefore both pass the active check.
            gameObject.SetActive(true);
            
            // OnClick turns this panel off again when the player continues.
            UI_GoldenMiner.self.panel_Second.gameObject.SetActive( true );

        }
        /// <summary>
        /// Sound for the second star, started 0.1 s after the first.
        /// </summary>
        void playMusic1()
        {
            MusicManage.PlayMusicByNum("goldstar1");
        }
        /// <summary>
        /// Sound for the third star, started 0.2 s after the first.
        /// </summary>
        void playMusic2()
        {
            MusicManage.PlayMusicByNum("goldstar2");
        }
    }
}
