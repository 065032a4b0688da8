/*
 * Runs the in-game pause panel: the close button resumes play, the leave button starts an exit,
 * and the music button flips the global music setting and its icon. The resume and exit path
 * depends first on whether AO_TopUI.self is set, and only otherwise on fromType, which ShowUI
 * reads from its argument. Each time the panel opens, ShowUI refreshes fromType, the music icon
 * and the label text. The static self refers to the live panel from Awake until DestroyUI.
 */
using UnityEngine;
using Happy_BuYu;
using Happy_BuYu.Miner;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Music;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    public class UI_GamePause : BY_BasePanel
    {
        private const string TAG = "UI_GamePause ";
        private const string pfbName = "UI_GamePause";
        /// <summary>
        /// Assigned in Awake and cleared only in DestroyUI, so it stays non-null while the panel is
        /// merely hidden.
        /// </summary>
        public static UI_GamePause self;

        public UIButton btn_Close;

        public UIButton btn_Leave;

        public UIButton btn_MusicOnOff;
        public UISprite spr_MusicOnOff;
        
        public UILabel lab_MusicOnOff;


        public enum FromType
        {
            Type_Common = 0,
            Type_GoldMiner = 1,
        }

        /// <summary>
        /// Starts as Type_Common (0) on a new panel and keeps its last value when ShowUI receives
        /// null.
        /// </summary>
        private FromType fromType;
        public UISprite spr_font_leave_libpic;
        public UILabel lab_font_leave_libpic;

        /// <summary>
        /// self is assigned before base.Awake, so it is already set while the base Awake runs.
        /// </summary>
        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        protected override void OnClick(GameObject go)
        {
            Debug.Log(TAG + "OnClick() go = " + go.name);
            if (go == btn_Close.gameObject)
            {
                // When AO_TopUI.self exists it overrides fromType: the panel is only deactivated
                // rather than passed to UIManager.HideUI, and Time.timeScale goes back to 1 so
                // time-scaled updates run at normal speed again.
                if (AO_TopUI.self != null)
                {
                    Time.timeScale = 1;
                    AO_BottomUI.self.PauseSkillTime(false);
                    this.gameObject.SetActive(false);
                }
                else if (fromType == FromType.Type_Common)
                {
                    UIManager.HideUI(Num);
                }
                else if (fromType == FromType.Type_GoldMiner)
                {
                    UIManager.HideUI(Num);
                    UI_GoldenMiner.self.ChangeMinerGameState(UI_GoldenMiner.GameState.GAME_INGAME);//更改游戏状态
                }
            }
            else if (go == btn_Leave.gameObject)
            {
                if (AO_TopUI.self != null)
                {
                    Time.timeScale = 1;
                    AO_TopUI.self.ExitGame_Alert();
                    this.gameObject.SetActive(false);
                }
                else if(fromType == FromType.Type_Common)
                {
                    (GDUtil.myPlay as BY_GamePlayerNode).CheckNewerLeaveDirct();
                    BY_AlertPanel.m_instance.DisplayExitGame((GDUtil.myPlay as BY_GamePlayerNode).GetLeaveGameTip(),null,false);
                    UIManager.HideUI(Num);
                }
                else if (fromType == FromType.Type_GoldMiner)
                {
                    // The flag is set before the change to GAME_LEAVE, so it is already true when
                    // that state change is handled.
                    UI_GoldenMiner.self.isActiveClickExit = true;//标记为主动退出
					UIManager.HideUI(Num);
                    UI_GoldenMiner.self.ChangeMinerGameState(UI_GoldenMiner.GameState.GAME_LEAVE);//更改游戏状态
                }
            }
            else if (go == btn_MusicOnOff.gameObject)
            {
                // Reads the current setting, stores its opposite, then shows the matching icon:
                // off becomes on with by_fight_on_btn_set, and on becomes off with
                // by_fight_off_btn_set.
                if (!MusicManage.GetMusicOnOff()) {
                    MusicManage.SetMusicOnOff(true);
                    PicLib.SetUISpriteName(spr_MusicOnOff, "by_fight_on_btn_set");
                }else {
                    MusicManage.SetMusicOnOff(false);
                    PicLib.SetUISpriteName(spr_MusicOnOff, "by_fight_off_btn_set");
                }
                MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            }
        }


        public override void HideUI()
        {
            base.HideUI();
        }


        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }


        /// <summary>
        /// The (int) unbox needs a boxed int, for example (int)FromType.Type_GoldMiner, which is 1
        /// and selects the gold miner paths.
        /// </summary>
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            if (objEx != null)
            {
                fromType = (FromType)(int)objEx;
            }
            
            if (!MusicManage.GetMusicOnOff()) {
                PicLib.SetUISpriteName(spr_MusicOnOff, "by_fight_off_btn_set");
            }else {
                PicLib.SetUISpriteName(spr_MusicOnOff, "by_fight_on_btn_set");
            }
            LabReadMoreFormLib();
        }

        private void LabReadMoreFormLib()
        {
            // isReadFromLib is inherited; when it is false the labels keep their current text. For
            // a key with no entry, TextLib.GetText returns the key itself.
            if (!isReadFromLib) return;
            lab_MusicOnOff.text = TextLib.GetText("button_text_010");
            lab_font_leave_libpic.text = TextLib.GetText("button_text_011");
        }        
    }
}
