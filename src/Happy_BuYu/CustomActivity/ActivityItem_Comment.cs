/*
 * Wraps one activity for the comment-and-claim view. Both constructors keep the activity and its
 * last item, and the properties read and write through to those two objects, so a state set here
 * changes the shared item itself. The second constructor also binds the UI fields from the given
 * GameObject and registers the claim button with the activity panel's click handling. It then sets
 * the label text and starts downloading the activity's main picture into the texture.
 */
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using UnityEngine;

namespace Happy_BuYu.CustomActivity
{
    public class ActivityItem_Comment
    {
        /// <summary>
        /// 活动
        /// </summary>
        private CustomizeActivity m_CustomizeActivity;
        /// <summary>
        /// 活动项目
        /// </summary>
        private CustomizeActivityItemBase m_CustomizeActivityItemBase;
        public UITexture comment_tex;
        /// <summary>
        /// 点评领取
        /// </summary>
        public UIButton comment_btn;

        public UILabel lib_comment_libpub;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ActivityItem_Comment(CustomizeActivity customizeActivity)
        {
            m_CustomizeActivity = customizeActivity;
            // The item list must hold at least one entry; only the last one is kept as this view's
            // item.
            m_CustomizeActivityItemBase = customizeActivity
						.list_ActivityItem[customizeActivity.list_ActivityItem.Count - 1];
        }

        public ActivityItem_Comment(GameObject go,CustomizeActivity customizeActivity)
        {
            // This has to run first, because comment_btn, lib_comment_libpub and comment_tex are
            // used just below and are only filled from go here.
            Sdk.Tools.SetUIFieldValue(go, this);
            m_CustomizeActivity = customizeActivity;
            m_CustomizeActivityItemBase = customizeActivity
						.list_ActivityItem[customizeActivity.list_ActivityItem.Count - 1];
            UI_CustomizeActivity.self.AddClick(comment_btn.gameObject);
            lib_comment_libpub.text = TextLib.GetText("alert_648");
            // The URL is staticUrl, then the numeric language code, then the main picture name
            // plus ".jpg". For example, language 2 and picture "a1" give ".../2/a1.jpg". The same
            // file name goes under GameSet.resFullPath + "activityTex/" as the second argument.
            DownloadPicture.DownloadPic(
                            UI_CustomizeActivity.staticUrl + "/" + (int)(BY_CenterServerManage.languageType) + "/" + customizeActivity.mMainPic + ".jpg",
                            GameSet.resFullPath + "activityTex/" + customizeActivity.mMainPic + ".jpg", false, comment_tex, null, true);
        }

        /// <summary>
        /// 活动Id
        /// </summary>
        public int mId
        {
            get
            {
                return m_CustomizeActivity.mId;
            }
        }

        /// <summary>
        /// 页签Id
        /// </summary>
        public int mIndex
        {
            get
            {
                return m_CustomizeActivityItemBase.mIndex;
            }
        }

        /// <summary>
        /// 活动类型
        /// </summary>
        public CustomizeActivity.ActivityType mType
        {
            get
            {
                return m_CustomizeActivity.mType;
            }
        }

        /// <summary>
        /// 页签状态
        /// </summary>
        public CustomizeActivityItemBase.ActivityState mState
        {
            get
            {
                return m_CustomizeActivityItemBase.mState;
            }
            set
            {
                // This writes into the shared item object, so any other holder of that item sees
                // the new state.
                m_CustomizeActivityItemBase.mState = value;
            }
        }
        /// <summary>
        /// 奖励
        /// </summary>
        public int[][] mGainAward
        {
            get
            {
                return m_CustomizeActivityItemBase.mGainAward;
            }
        }
        /// <summary>
        /// 活动做完时候是否隐藏
        /// </summary>
        public bool mHideActivity
        {
            // The property is write-only: it sets the flag on the activity object and has no
            // getter here.
            set
            {
                m_CustomizeActivity.mHideActivity = value;
            }
        }
    }
}
