/*
 * Plays the fountain drop's coin burst. Unlike BY_Gold, it queues no coins: it instantiates one
 * effect prefab whose children are the coins, and adds those children to the inherited m_goldObj
 * and m_iCurJumFrame lists. The prefab, camera shake and vibration are chosen from the bomb type,
 * the lock-bet match and the gold value. BY_Gold.Update then counts frames for these coins and
 * launches each one through ChangeGold, which here stops the effect's animations and reparents the
 * coin before the base tween runs. Destroy removes the coins outright because they were never
 * given pool keys.
 */
using UnityEngine;
using PokerCommon.Util;
using PokerCommon.Music;

namespace Happy_BuYu.Game
{
	/// <summary>
	/// 掉落道具-泉涌、能量泉
	/// </summary>
	public class BY_Fountain : BY_Gold
	{
		public const string bombEffPath1 = "Game/uieffect/prefab/eff_jinbi_baochu_1";
		public const string bombEffPath2 = "Game/uieffect/prefab/eff_jinbi_baochu_2";
		public const string bombEffPath3 = "Game/uieffect/prefab/eff_jinbi_baochu_3";
		public const string bombEffOtherPath = "Game/uieffect/prefab/eff_jinbi_baochu_other";
        public const string lockbetAllPath = "Game/gold/prefab/gold_3_lockbet_all";
		private GameObject m_bombEff;
		private bool m_bDisplayGoldNum;
		private int m_iBombType;
		private Transform[] baochuArr;
		
		public BY_Fountain() : base() { }
		
		public override void SetDropPropInfo(PropGeneralInfo generalInfo, Vector3 vAimPos, GameObject parent)
		{
			base.SetDropPropInfo(generalInfo, vAimPos, parent);
			m_bDisplayGoldNum = generalInfo.m_bDisplayGoldNum;
			// These run after the base call, so the ready delay computed there from
			// m_iReadyMaxTime has already used the value it held before this line sets 3. The 18
			// also replaces any jump time taken from the lock-bet panel.
			m_iGlodJumpMaxTime = 18;
			m_iReadyMaxTime = 3;
			m_propFlayType = BY_GameGlobalParam.PropFlayClassType.GLOD_FOUNTAIN;
			// Bomb type 3 always takes the largest burst effect, with no sound, shake or
			// vibration.
			m_iBombType = generalInfo.m_iExtraData;
		}
		
		/// <summary>
		/// Does not call the base version, so m_readyCreateGold stays empty and every coin comes
		/// from the effect prefab's children.
		/// </summary>
		protected override void GeneralTotalGold()
		{
			if(m_iBombType != 3)
			{
                // A lock-bet drop uses its own burst prefab and skips sound and shake.
                if (m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
                {
                    m_bombEff = Instantiate(AssetUtil.GetAsset(0, lockbetAllPath)) as GameObject;
                }
                else
                {
                    if (m_bDisplayGoldNum)
                    {
                        if (m_iGoldVal >= 250)
                        {
                            // Vibration only when iPos matches GDUtil.myPlay.m_iTableNumExtra.
                            if (iPos == GDUtil.myPlay.m_iTableNumExtra)
                            {
                                PlatformAPI.StartVibrator(1100);
                            }
                        }
                        // Example: value 250 gets effect 3 with shake 1, 100 gets effect 2 with
                        // shake 2, and 59 gets effect 1 with shake 1. The data is set on the
                        // shared BY_PropContain shaker, then imported and played.
                        if (m_iGoldVal >= 250)
                        {
                            m_bombEff = Instantiate(AssetUtil.GetAsset(0, bombEffPath3)) as GameObject;
                            // This 35 is overwritten further down when the coins are counted.
                            m_iGlodJumpMaxTime = 35;
                            BY_PropContain.m_shake_baojinbi.shakeData = AssetUtil.GetAsset(0, "Game/cameraShake/shake_baojinbi1") as ShakeData;
                        }
                        else if (m_iGoldVal >= 60)
                        {
                            m_bombEff = Instantiate(AssetUtil.GetAsset(0, bombEffPath2)) as GameObject;
                            m_iGlodJumpMaxTime = 35;
                            BY_PropContain.m_shake_baojinbi.shakeData = AssetUtil.GetAsset(0, "Game/cameraShake/shake_baojinbi2") as ShakeData;
                        }
                        else
                        {
                            m_bombEff = Instantiate(AssetUtil.GetAsset(0, bombEffPath1)) as GameObject;
                            BY_PropContain.m_shake_baojinbi.shakeData = AssetUtil.GetAsset(0, "Game/cameraShake/shake_baojinbi1") as ShakeData;
                        }
                        BY_PropContain.m_shake_baojinbi.ImportShakeData();
                        BY_PropContain.m_shake_baojinbi.DoShake();
                    }
                    else
                    {
                        // Without the on-screen number the big effect needs 1500 or more.
                        if (m_iGoldVal >= 1500)
                        {
                            m_bombEff = Instantiate(AssetUtil.GetAsset(0, bombEffPath3)) as GameObject;
                            m_iGlodJumpMaxTime = 35;
                        }
                        else
                        {
                            m_bombEff = Instantiate(AssetUtil.GetAsset(0, bombEffPath1)) as GameObject;
                        }
                    }
                    MusicManage.PlayMusicByNum("getbox", -1);
                }
			}
			else{
				m_bombEff = Instantiate(AssetUtil.GetAsset(0, bombEffPath3)) as GameObject;
			}

			m_bombEff.SetActive(true);
			m_bombEff.transform.parent = m_parent.transform;
			// Raised 30 on z, the same offset AddGold gives queued coins.
			m_bombEff.transform.localPosition = m_vAppearPos + new Vector3(0, 0, 30);

            if (m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
            {
                m_bombEff.transform.localScale = Vector3.one;

                // The lock-bet prefab holds seven groups, gold_3_lockbet_1 to _7, whose children
                // are the coins.
                baochuArr = new Transform[7];
                for (int i = 0; i < baochuArr.Length; i++)
                {
                    baochuArr[i] = m_bombEff.transform.FindChild("gold_3_lockbet_" + (i + 1));
                }
                // Reused as a running coin counter, so after the loop it equals the number of
                // coins. With 20 coins, Update gathers them all on frame 20 - 15 = 5.
                m_iGlodJumpMaxTime = 0;

                for (int i = 0; i < baochuArr.Length; i++)
                {
                    for (int j = 0; j < baochuArr[i].childCount; j++)
                    {
                        GameObject go = baochuArr[i].GetChild(j).gameObject;
                        // The baochu_gold_ prefix sends the coin down Update's burst path, which
                        // rewrites the number before ChangeGold reads it as a delay.
                        go.name = "baochu_gold_" + (m_iGlodJumpMaxTime + 1);
                        m_goldObj.Add(go);
                        m_iCurJumFrame.Add(0);
                        m_iGlodJumpMaxTime += 1;
                    }
                }
            }
            else
            {
                // [0] and [1] are the two burst roots. [2] to [8] are gold_1 to gold_7 under the
                // first root, and their children are the counted coins.
                baochuArr = new Transform[9];
                baochuArr[0] = m_bombEff.transform.FindChild("eff_jinbi_baochu1");
                baochuArr[1] = m_bombEff.transform.FindChild("eff_jinbi_baochu2");
                for (int i = 2; i < baochuArr.Length; i++)
                {
                    baochuArr[i] = baochuArr[0].transform.FindChild("gold_" + (i - 1));
                }
                m_iGlodJumpMaxTime = 0;

                for (int i = 2; i < baochuArr.Length; i++)
                {
                    for (int j = 0; j < baochuArr[i].childCount; j++)
                    {
                        GameObject go = baochuArr[i].GetChild(j).gameObject;
                        go.name = "baochu_gold_" + (m_iGlodJumpMaxTime + 1);
                        m_goldObj.Add(go);
                        m_iCurJumFrame.Add(0);
                        m_iGlodJumpMaxTime += 1;
                    }
                }
                // Children of the second root are tracked and tweened but not renamed or counted.
                // Unless their names already start with baochu_gold_, they take Update's other
                // path and launch when their frame equals the final count.
                for (int j = 0; j < baochuArr[1].childCount; j++)
                {
                    m_goldObj.Add(baochuArr[1].GetChild(j).gameObject);
                    m_iCurJumFrame.Add(0);
                }
            }
		}

		public override void Destroy()
		{
			// These coins are prefab children, not pooled, so they are destroyed here. The list is
			// cleared before base.Destroy, whose loop would otherwise index m_goldObjKey, which is
			// empty for these coins.
			for (int i = 0; i < m_goldObj.Count; i++)
			{
				GameObject.Destroy(m_goldObj[i]);
			}
			m_goldObj.Clear();
			base.Destroy();
			GameObject.Destroy(m_bombEff);
		}

		protected override void ChangeGold(GameObject gold)
		{
			// Stops the Animation on each burst transform so it no longer plays while the coin is
			// tweened; transforms without one are skipped.
			for (int i = 0; i < baochuArr.Length; i++)
			{
				Animation ani = baochuArr[i].GetComponent<Animation>();
				if(ani != null)
				{
					ani.enabled = false;
				}
			}

			// Reparented so that the local-space target m_vAimPos in base.ChangeGold is measured
			// in m_parent's space rather than the effect's.
			gold.transform.parent = m_parent.transform;

			base.ChangeGold(gold);
		}
	}
}
