/*
 * Shows a short-lived reward wheel over a seat when a fish or prop is won. Static Init stores two
 * templates (self and other) and the four seat positions. Each instance clones a template at
 * construction, then fills in either a gold amount with the fish name or a prop icon with its
 * name. The owner calls Update repeatedly: the state moves from hidden (0) to showing (1) to done
 * (2), the clone is destroyed, and bEnd turns true. A hard deadline, which DelayDestroy can pull
 * forward, ends the display even if its normal duration has not passed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Game
{
    public class PlayZhangPan
    {
        private static GameObject m_zhuangPan;
        private static GameObject m_zhuangPanSelf;
        /// <summary>
        /// Seat positions indexed by display position. Init copies into this fixed array of 4, so
        /// passing more than 4 positions throws.
        /// </summary>
        static Vector3[] m_pos = new Vector3[4];
        static List<GameObject> m_lisZhuangPan = new List<GameObject>();
        static List<GameObject> m_lisZhuangPanSelf = new List<GameObject>();

        long m_lTime;
        long m_lDestroyTime;
        int m_iStatus;                  //0 未显示   1 正在显示  2 显示完毕
        GameObject m_go;
        bool m_bSelf;
        bool m_bMain;

        /// <summary>
        /// Milliseconds to wait after construction before the wheel appears.
        /// </summary>
        int m_delay_dispaly = 0;

        /// <summary>
        /// Display durations in milliseconds. The constructor sets them again in both branches.
        /// </summary>
        int m_self_display = 3300;
        int m_other_display = 3300;

        public PlayZhangPan(int iDisplayPos,bool bMain, bool bSelf, int iGoldNum, int iGunBaseID)
        {
            m_iStatus = 0;                              //初始默认为 0 未显示
            m_lTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;            //得到当前时间
            m_lDestroyTime = m_lTime + 10 * 1000;       //开火时间再往后 10 秒 为显示最大时间
            m_go = GetGameObject(bSelf);
            // Init must have run, or the template is null and cloning fails.
            m_go.transform.localPosition = m_pos[iDisplayPos];
            m_bSelf = bSelf;
            m_bMain = bMain;

            UILabel lab = PokerUtil.TransforUtil.GetBone("moneyNum", m_go.transform).GetComponent<UILabel>();
            UITexture zp = PokerUtil.TransforUtil.GetBone("zp", m_go.transform).GetComponent<UITexture>();
            GameObject gunBase = PokerUtil.TransforUtil.GetBone("gunBase", m_go.transform).gameObject;
            UISprite gunBase_spr = PokerUtil.TransforUtil.GetBone("gunBase_spr", gunBase.transform).GetComponent<UISprite>();
            UILabel gunBaseLabel_lab = PokerUtil.TransforUtil.GetBone("gunBaseLabel_lab", gunBase.transform).GetComponent<UILabel>();

            // A nonzero gold amount means a fish reward. Zero means a prop reward, where
            // iGunBaseID carries the negated prop id.
            if (iGoldNum != 0)
            {
                zp.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
                // In normal rooms, when bMain is false, the displayed gold is reduced. For
                // example, 1000 gold shows 900, and a red packet fish with a tax number of 5 shows
                // 1000 × 85 / 100 = 850. Integer division truncates any fraction.
                if (!((BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams).m_bIsFastMatchRoom && !bMain)
                {
                    if (BY_GameGlobalParam.IsRedPacketFish(iGunBaseID))
                    {
                        lab.text = ((iGoldNum * (90 - BY_FishProfiles.GetRedFishTaxPercentNum(iGunBaseID))) / 100).ToString();     //红包鱼税收金额不一样
                    }
                    else
                    {
                        lab.text = ((iGoldNum * 90) / 100).ToString();
                    }
                }
                else
                {
                    lab.text = iGoldNum.ToString();
                }
                gunBase.SetActive(true);
                m_delay_dispaly = 0;

                m_self_display = 3000;
                m_other_display = 3000;

                // Id 368 is named from the prop table. Every other id is named as a fish.
                if (iGunBaseID == 368)
                {
                    PropDescription des = BY_PropManage.GetPropDes(iGunBaseID);
                    if (des != null)
                    {
                        gunBaseLabel_lab.text = des.GetPropName();
                    }
                }
                else
                {
                    gunBaseLabel_lab.text = BY_FishProfiles.GetFishName(iGunBaseID);
                }
            }
            else
            {
                zp.transform.localScale = new Vector3(1, 1, 1);
                lab.gameObject.SetActive(false);
                // The id is negated back to a prop id, so an iGunBaseID of -173 loads the sprite
                // "gunBg_173".
                if (BY_PropManage.CheckPropIfGunBase(-iGunBaseID))
                {
                    GameTools.SetPicUISprite(gunBase_spr, "gunBg_" + (-iGunBaseID), false);          //改为加载大炮 动态图 对应图片名称“gunBg_173”
                }
                else if (BY_PropManage.IsBox(-iGunBaseID))
                {
                    GameTools.SetPicUISprite(gunBase_spr, "prop_" + (-iGunBaseID) + "_1",true);          //改为加载动画图为了和人物掉落卡片图标区分开_1
                }

                PropDescription des = BY_PropManage.GetPropDes(-iGunBaseID);
                if (des != null)
                {
                    gunBaseLabel_lab.text = des.GetPropName();
                }
                // Prop rewards wait 1 s before showing and then stay for 2.3 s.
                m_delay_dispaly = 1000;

                m_self_display = 2300;
                m_other_display = 2300;
            }
        }

        public bool bEnd()
        {
            if (m_iStatus == 2)
            {
                return true;
            }
            return false;
        }

        public bool bSelf()
        {
            return m_bSelf;
        }

        public bool bMain()
        {
            return m_bMain;
        }

        public void Update()
        {
            long iTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            // Hard deadline: the wheel hides once the time passes m_lDestroyTime + delay − 50 ms.
            // For a gold reward that is about 9.95 s after construction; for a prop reward, about
            // 10.95 s.
            if (iTime - m_lDestroyTime > (m_delay_dispaly - 50))           //超过了开火开始10秒后 便会消失
            {
                m_iStatus = 2;
                m_go.SetActive(false);
                ReturnGameObject(m_bSelf, m_go);
                return;
            }

            switch (m_iStatus)
            {
                case 0:                                     //初始默认为 0 未显示
                    // After the delay, shows the clone and plays the coin sound. m_lTime is reset
                    // so the display duration counts from the moment it appears.
                    if (iTime - m_lTime > m_delay_dispaly)
                    {
                        m_iStatus = 1;
                        m_lTime = iTime;
                        m_go.SetActive(true);
                        PokerCommon.Music.MusicManage.PlayMusicByNum("CoinLightMove", -1);
                    }
                    break;
                case 1:                                  //正在显示
                    int iDisplay = 0;
                    if (m_bSelf)
                    {
                        iDisplay = m_self_display;
                    }
                    else
                    {
                        iDisplay = m_other_display;
                    }
                    // The self and other durations are equal in both constructor branches, so
                    // m_bSelf picks the same value here.
                    if (iTime - m_lTime > iDisplay)        //一定时长后设置为2显示完毕
                    {
                        m_iStatus = 2;
                        m_go.SetActive(false);
                        ReturnGameObject(m_bSelf, m_go);
                    }
                    break;
            }
        }

        /// <summary>
        /// Saves the templates and positions, then hides the templates so only clones are ever
        /// seen.
        /// </summary>
        public static void Init(GameObject zhuangPan, GameObject zhuangPanSelf, Vector3[] pos)
        {
            m_zhuangPan = zhuangPan;
            m_zhuangPanSelf = zhuangPanSelf;
            for (int index = 0; index < pos.Length; index++)
            {
                m_pos[index] = pos[index];
            }

            m_lisZhuangPan.Add(zhuangPan);
            m_lisZhuangPanSelf.Add(zhuangPanSelf);
            m_zhuangPan.SetActive(false);
            m_zhuangPanSelf.SetActive(false);
        }

        static GameObject GetGameObject(bool bSelf)
        {
            GameObject go = null;
            if (bSelf)
            {
                go = CopyGameObject(m_zhuangPanSelf);
            }
            else
            {
                go = CopyGameObject(m_zhuangPan);
            }
            return go;
        }

        /// <summary>
        /// Moves the deadline to now if it is later. A gold wheel then ends on the next Update, but
        /// a prop wheel can still last up to about 950 ms because of the delay term.
        /// </summary>
        public void DelayDestroy()
        {
            long iTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            if (m_lDestroyTime > iTime)
            {
                m_lDestroyTime = iTime;
            }
        }

        /// <summary>
        /// Destroys the clone. bSelf is not used.
        /// </summary>
        static void ReturnGameObject(bool bSelf, GameObject go)
        {
            UnityEngine.Object.Destroy(go);
        }

        static GameObject CopyGameObject(GameObject go)
        {
            // The clone is put under the template's parent and takes its scale and rotation. It
            // starts inactive until Update switches it to showing.
            GameObject ret = UnityEngine.Object.Instantiate(go);
            ret.transform.parent = go.transform.parent;
            ret.transform.localScale = go.transform.localScale;
            ret.transform.localRotation = go.transform.localRotation;
            ret.SetActive(false);
            return ret;
        }
    }
}
