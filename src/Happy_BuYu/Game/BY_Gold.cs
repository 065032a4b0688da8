/*
 * Drives a dropped money prop from setup to payout. SetDropPropInfo turns the value into a coin
 * count and type, may notify the fish view, and sets a frame delay. Each Update counts frames,
 * calls GeneralTotalGold once to queue spawn positions, spawns one queued coin every m_iDelayCount
 * frames through AddGold, and passes each coin to ChangeGold when its frame counter reaches the
 * launch frame. ChangeGold starts an iTween flight whose completion reaches DoTweenCallBack; after
 * the last arrival, GOLD_REACH_TARGET is sent and the prop is destroyed.
 */
using System;
using PokerCommon.Music;
using PokerCommon.Util;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Happy_BuYu.Game
{
	/// <summary>
	/// 掉落道具:人民币
	/// </summary>
	public class BY_Gold : BY_PropBase,IMyTweenCallBack
	{
		private const string TAG="BY_Gold ";
		public const string GOLD_READY_APPEAR = "goldNumAppear";
		public const string GOLD_REACH_TARGET = "goldReachTarget";
		public const string MISS_READY_APPEAR = "missReadyAppear";

		/// <summary>
		/// Ready delay in frames: m_iReadyMaxTime plus Random.Range(0, 5), which adds 0 to 4.
		/// </summary>
		protected int m_iThisTimeReadyMaxTime;

		/// <summary>
		/// Picks the prefab gold_&lt;type&gt;_1 in AddGold: 2 for values 1 to 80, and 3 above that,
		/// for a zero value, or for a lock-bet drop.
		/// </summary>
		protected int m_iGoldType;
		
		/// <summary>
		/// Coin count, from 1 to 10, or 3 for a zero value.
		/// </summary>
		protected int m_iGoldNum;
		
		protected int m_iGoldVal;

		protected int m_iBetValue;
		
		/// <summary>
		/// Frames since setup; GeneralTotalGold runs on the frame this equals
		/// m_iThisTimeReadyMaxTime.
		/// </summary>
		protected int m_iReadyCurTime;
		
		protected int m_iCurGoldJumpFinalNum;//到达终点至此已经经过的合金币数
		
		/// <summary>
		/// Tween completions counted in DoTweenCallBack; reaching m_goldObj.Count ends the prop.
		/// </summary>
		protected int m_iCurArrivedGold;

		/// <summary>
		/// Spaces coin spawns by m_iDelayCount in Update.
		/// </summary>
		protected int m_iCount;//计数器
		
		/// <summary>
		/// 有特殊需求的道具数据
		/// 锁定炮的金币   
		/// </summary>
		protected int m_iExtraData;
		
		protected int m_iReadyMaxTime = 10;
		
		/// <summary>
		/// Frames a plain coin waits after being added before ChangeGold launches it. Burst coins
		/// use this value minus 4, or minus 15 for a lock-bet drop.
		/// </summary>
		protected int m_iGlodJumpMaxTime = 15;
		
		/// <summary>
		/// Frame counter for each coin, at the same index as m_goldObj.
		/// </summary>
		protected List<int> m_iCurJumFrame = new List<int>();
		
		protected List<GameObject> m_goldObj = new List<GameObject>();
        /// <summary>
        /// Pool path for each coin, at the same index as m_goldObj; Destroy needs it to return the
        /// coin.
        /// </summary>
        protected List<string> m_goldObjKey = new List<string>();
		/// <summary>
		/// Pending spawn requests. The idle queue recycles ReadyCreateGoldInfo instances for
		/// GetReadyCreateGoldInfo.
		/// </summary>
		public Queue m_readyCreateGold = new Queue();
		public Queue m_readyCreateGoldIdle = new Queue();
		
		protected int iPos;
		/// <summary>
		/// Must not be zero, since Update takes m_iCount modulo this value.
		/// </summary>
		protected int m_iDelayCount = 1;
		/// <summary>
		/// Static, so it is shared by every drop and captured once, from the first pooled coin's x
		/// scale on all three axes.
		/// </summary>
		private static Vector3 m_orginScale = Vector3.zero;
		
		public BY_Gold() : base() { }
		
		public override void SetDropPropInfo(PropGeneralInfo generalInfo, Vector3 vAimPos, GameObject parent)
		{
			base.SetDropPropInfo(generalInfo, vAimPos, parent);
			m_vAimPos += new Vector3(0, 10, 0);
			iPos = generalInfo.iPos;
			m_iGoldVal = generalInfo.iPropNum;
			m_iCurArrivedGold = 0;
			m_iCurGoldJumpFinalNum = 0;
			m_iReadyCurTime = 0;
			
			m_iGoldType = 0;
			m_iGoldNum = 0;
			
			m_iBetValue = generalInfo.iBetValue;
			//防止同时结算
			m_iThisTimeReadyMaxTime = m_iReadyMaxTime + UnityEngine.Random.Range(0, 5);
			
			m_iCount = 0;
			
			m_propFlayType = BY_GameGlobalParam.PropFlayClassType.GLOD_FLAY;
			m_iDropPropStatus = PROP_STATUS.PROP_NORMAL;
			
			m_goldObj.Clear();
            m_goldObjKey.Clear();
			m_iCurJumFrame.Clear();
			// Requests left over from a previous use go back to the idle pool instead of being
			// spawned.
			while(m_readyCreateGold.Count != 0)
			{
				m_readyCreateGoldIdle.Enqueue(m_readyCreateGold.Dequeue());
			}
			BY_GameGlobalParam mGamePD = GDUtil.globalParams as BY_GameGlobalParam;
            // Example: value 30 gives 7, plus 1 makes 8 coins. Value 80 gives 20, a multiple of
            // 20, so no extra coin, and the cap makes it 10. Value 2 gives 0, raised to 1.
            m_iGoldNum = m_iGoldVal / 4;
            if (m_iGoldNum != 0 && m_iGoldNum % 20 != 0)
            {
                m_iGoldNum += 1;
            }

            if (m_iGoldNum > 10)
            {
                m_iGoldNum = 10;
            }
			if(m_iGoldNum <= 0)
			{
				m_iGoldNum = 1;
			}
            // A zero value still shows three type-3 coins.
            if (m_iGoldVal == 0)
            {
                m_iGoldNum = 3;
                m_iGoldType = 3;
            }
            else if (m_iGoldVal <= 80)
            {
                m_iGoldType = 2;
            }
            else
            {
                m_iGoldType = 3;
            }

            m_iExtraData = 0;
            // A lock-bet drop takes its jump time and spawn spacing from the lock-bet panel.
            if (generalInfo.m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
            {
                m_iGoldType = 3;
                m_iExtraData = generalInfo.m_iExtraData;
                m_iGlodJumpMaxTime = BY_UIMediator.CreateInstance().m_lockBetPanel.m_iGlodJumpMaxTime;
                m_iDelayCount = BY_UIMediator.CreateInstance().m_lockBetPanel.m_iDelayCount;
            }
            //屏幕上可视金币直接通知对应鱼量加动画
			if(generalInfo.m_bDisplayGoldNum)
			{
				// The payload carries value, bet, position, seat, untaxed amount and fish type.
				InsideMsgUtil.SendInsideMsg(GOLD_READY_APPEAR, new object[] { m_iGoldVal, m_iBetValue, m_vAppearPos, 
					m_iPos, generalInfo.m_iGlodNumWithoutTax,generalInfo.iFishType}, mGamePD.m_strFishChildKey);
			}
			else
			{
				// No wait in this case: the next Update raises the counter to the threshold and
				// generates the coins at once.
				m_iReadyCurTime = m_iThisTimeReadyMaxTime - 1;
			}
		}
		
		protected virtual void AddGold(int iGoldType, GameObject parent, Vector3 pos, float time)
		{
			string addPath = "Game/gold/prefab/gold_" + iGoldType + "_1";
            // All lock-bet coins share one prefab path, which also serves as their pool key.
            if (m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
            {
                addPath = "Game/gold/prefab/gold_3_lockbet";
            }
			GameObject gold = BY_GameContain.Instance().GetGameObject(addPath);
			if (m_orginScale == Vector3.zero)
			{
				m_orginScale = new Vector3(gold.transform.localScale.x, gold.transform.localScale.x,
					gold.transform.localScale.x);
			}

			gold.transform.parent = parent.transform;

            // Lock-bet coins keep the position they come out of the pool with; other coins go to
            // pos, raised 30 on z.
            if (m_iExtraData != BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
            {
                gold.transform.localPosition = pos + new Vector3(0, 0, 30);
            }
			gold.transform.localScale = Vector3.one;
			
			gold.SetActive(true);
			
			Hashtable hash = new Hashtable();
			
			// The three appends keep the lists index-aligned. The new coin's counter starts at 0,
			// so it launches m_iGlodJumpMaxTime frames later.
			m_goldObj.Add(gold);
            m_goldObjKey.Add(addPath);
			m_iCurJumFrame.Add(0);
		}
		
		/// <summary>
		/// 销毁对象
		/// </summary>
		public override void Destroy()
		{
			base.Destroy();
			for (int i = 0; i < m_goldObj.Count; i++)
			{
				// Tweens are removed before the coin goes back to the pool, so a reused coin keeps
				// no flight or callback from this drop.
				iTween[] tweens = m_goldObj[i].GetComponents<iTween>();
				for (int j = 0; j < tweens.Length; j++)
				{
					GameObject.Destroy(tweens[j]);
				}
                // Needs m_goldObjKey to have an entry at every index of m_goldObj.
                BY_GameContain.Instance().ReturnGameObject(m_goldObjKey[i], m_goldObj[i],true);
			}
			m_goldObj.Clear();
            m_goldObjKey.Clear();
		}
		
		/// <summary>
		/// 主线程:每帧逻辑处理
		/// </summary>
		public override void Update()
		{
			base.Update();
			
			// Both counters advance every frame, even while waiting.
			m_iReadyCurTime++;
			
			m_iCount++;
			
			if (m_iReadyCurTime < m_iThisTimeReadyMaxTime)
				return;

			// Any other status stops all spawning and launching.
			if (m_iDropPropStatus != PROP_STATUS.PROP_NORMAL)
				return;
			// The equality check makes this run once, because the counter keeps growing.
			if (m_iReadyCurTime == m_iThisTimeReadyMaxTime)
			{
				GeneralTotalGold();
			}
			
			
			//如果多余个数达到延迟数量，多出一个
			if(m_readyCreateGold.Count > 0
			   && m_iCount % m_iDelayCount == 0)
			{
				// With a delay of 3, a coin spawns only when m_iCount is 3, 6, 9 and so on. The
				// used request goes back to the idle pool.
				ReadyCreateGoldInfo readyCreateGoldInfo = m_readyCreateGold.Dequeue() as ReadyCreateGoldInfo;
				AddGold(readyCreateGoldInfo.iGoldType, readyCreateGoldInfo.parent, readyCreateGoldInfo.pos, readyCreateGoldInfo.time);
				m_readyCreateGoldIdle.Enqueue(readyCreateGoldInfo);
			}
			
			List<GameObject> goldList = new List<GameObject>();
			for (int i = 0; i < m_iCurJumFrame.Count; i++)
			{
				m_iCurJumFrame[i]++;
				// Burst coins are gathered here and launched below in random groups; other coins
				// launch one by one. The equality checks mean each coin is picked on a single
				// frame.
				if (m_goldObj[i].name.StartsWith("baochu_gold_"))
				{
                    if (m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
                    {
                        if (m_iCurJumFrame[i] == m_iGlodJumpMaxTime - 15)
                        {
                            goldList.Add(m_goldObj[i]);
                        }
                    }
                    else
                    {
                        if (m_iCurJumFrame[i] == m_iGlodJumpMaxTime - 4)
                        {
                            goldList.Add(m_goldObj[i]);
                        }
                    }
				}
				else
				{
					if (m_iCurJumFrame[i] == m_iGlodJumpMaxTime)
					{
						ChangeGold(m_goldObj[i]);

						m_iCurGoldJumpFinalNum++;
					}
				}
			}

			// 爆金币贴图算法
			int id = 1;
			// Coins gathered this frame are regrouped at random: three random picks get id 1, the
			// next three id 2, and so on. ChangeGold turns the id into a start delay of id times
			// 0.1 s. Example: 7 coins get ids 1,1,1,2,2,2,3. The id stops at 300, so at most 900
			// coins launch per frame.
			while (true)
			{
				if (goldList.Count <= 0)
					break;
				for (int i = 0; i < 3; i++)
				{
					int v = UnityEngine.Random.Range(0, goldList.Count);
					GameObject gold = goldList[v];
					gold.name = "baochu_gold_" + id;

					ChangeGold(gold);

					m_iCurGoldJumpFinalNum++;

					goldList.RemoveAt(v);
					if (goldList.Count <= 0)
						break;
				}
				id++;
				if (id > 300)
					break;
			}

			if(m_iCurGoldJumpFinalNum >= m_iCurJumFrame.Count)
			{
				m_iDropPropStatus = PROP_STATUS.PROP_NORMAL;
			}
			
		}
		
		/// <summary>
		/// 生成所有金币
		/// </summary>
		protected virtual void GeneralTotalGold()
		{
			ReadyCreateGoldInfo readyCreateGoldInfo = null;
			int allNum = m_iGoldNum;
			// True when the row has an even count.
			bool everNum = (allNum % 2 == 0);
			//设为5个一组
            if (m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
            {
                // No requests are queued in the lock-bet branch; only the count and interval are
                // set.
                if (m_iGoldNum > BY_UIMediator.CreateInstance().m_lockBetPanel.iMax)
                {
                    allNum = BY_UIMediator.CreateInstance().m_lockBetPanel.iMax;
                    everNum = (allNum % 2 == 0);
                }
            }
            else
            {
                // The first row holds at most 5 coins; the rest go to a second row.
                if (m_iGoldNum > 5)
                {
                    allNum = 5;
                    everNum = (allNum % 2 == 0);
                }
            }
			int instanceInterval = 50;
			if(m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
			{
				instanceInterval = 2;
			}
            else
            {
                //左边的
                for (int i = allNum / 2; i > 0; i--)
                {
                    // Example for 5 coins: -100 and -50 here, then 0, then +50 and +100, all at
                    // 50-unit spacing.
                    Vector3 add = new Vector3(i * instanceInterval, 0, 0);
					readyCreateGoldInfo = GetReadyCreateGoldInfo();

					readyCreateGoldInfo.Init(m_iGoldType, m_parent, m_vAppearPos - add, 2);
					// Requests are queued left to right, the order in which Update spawns them.
					m_readyCreateGold.Enqueue(readyCreateGoldInfo);
                }

                if (!everNum)
                {
					readyCreateGoldInfo = GetReadyCreateGoldInfo();
					readyCreateGoldInfo.Init(m_iGoldType, m_parent, m_vAppearPos, 2);
					m_readyCreateGold.Enqueue(readyCreateGoldInfo);
                }
                //右边的
                for (int i = everNum ? 0 : 1; i < (allNum + 1) / 2; i++)
                {
					// For an even row, i starts at 0 and puts a coin on the centre. So 4 coins sit
					// at -100, -50, 0 and +50.
					readyCreateGoldInfo = GetReadyCreateGoldInfo();
                    Vector3 add = new Vector3(i * instanceInterval, 0, 0);
					readyCreateGoldInfo.Init(m_iGoldType, m_parent, m_vAppearPos + add, 2);
					m_readyCreateGold.Enqueue(readyCreateGoldInfo);
                }

                //剩余的生成金币排列成两排
                if (m_iGoldNum > 5)
                {
                    // At most 5, since m_iGoldNum is capped at 10. This row sits 50 units lower
                    // with the same layout.
                    allNum = m_iGoldNum - 5;
                    everNum = (allNum % 2 == 0);

                    Vector3 addLowerRow = new Vector3(0, -instanceInterval, 0);
                    for (int i = allNum / 2; i > 0; i--)
                    {
						readyCreateGoldInfo = GetReadyCreateGoldInfo();
                        Vector3 add = new Vector3(i * instanceInterval, 0, 0);
						readyCreateGoldInfo.Init(m_iGoldType, m_parent, m_vAppearPos - add + addLowerRow, 2);
						m_readyCreateGold.Enqueue(readyCreateGoldInfo);
                    }

                    if (!everNum)
                    {
						readyCreateGoldInfo = GetReadyCreateGoldInfo();
						readyCreateGoldInfo.Init(m_iGoldType, m_parent, m_vAppearPos + addLowerRow, 2);
						m_readyCreateGold.Enqueue(readyCreateGoldInfo);
                    }

                    for (int i = everNum ? 0 : 1; i < (allNum + 1) / 2; i++)
                    {
						readyCreateGoldInfo = GetReadyCreateGoldInfo();
                        Vector3 add = new Vector3(i * instanceInterval, 0, 0);
						readyCreateGoldInfo.Init(m_iGoldType, m_parent, m_vAppearPos + add + addLowerRow, 2);
						m_readyCreateGold.Enqueue(readyCreateGoldInfo);
                    }
                }
            }
				
		}
		//需要重写
		protected virtual void ChangeGold(GameObject gold)
		{
			Hashtable hash = new Hashtable();
			hash.Add("gameobject", gold);
			hash.Add("position", m_vAimPos + new Vector3(0, 0, -10));
            if (m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData)
            {
                hash.Add("speed", 900);
            }
            else
            {
                hash.Add("speed", 1000);
            }
			hash.Add("easetype", "linear");
			// Passes this prop and the table itself, so DoTweenCallBack gets a table whose
			// gameobject entry is the coin.
			hash.Add("myoncomplete", this);
			hash.Add("myoncompleteparam", hash);
			hash.Add("islocal", true);
			if (gold.name.StartsWith("baochu_gold_"))
			{
				// Reads the number after the last underscore, as in baochu_gold_12. int.Parse
				// throws if it is not numeric.
				int indexOfColon = gold.name.LastIndexOf("_");
				string strTime = gold.name.Substring(indexOfColon + 1, gold.name.Length - indexOfColon - 1);
				indexOfColon = int.Parse(strTime);
				// Example: id 3 gives 0.3 s, or 0.39 s for a lock-bet drop.
				float curTime = indexOfColon * 0.1f;
                if (m_iExtraData == BY_UIMediator.CreateInstance().m_lockBetPanel.m_iExtraData && indexOfColon > 0)
                {
                    curTime = indexOfColon * 0.13f;
                }
				hash.Add("delay", curTime);
				iTween.MoveTo(gold, hash);

				// A second MoveTo to m_vAimPos, lasting 0.8 s with easeInBack, is set to start 0.8
				// s before the first one and has no completion callback.
				hash = new Hashtable();
				hash.Add("position", m_vAimPos);
				hash.Add("time", 0.8f);
				hash.Add("islocal", true);
				hash.Add("delay", curTime - 0.8f);
				hash.Add("easetype", iTween.EaseType.easeInBack);
				iTween.MoveTo(gold, hash);
			}
			else
			{
                if (m_propFlayType == BY_GameGlobalParam.PropFlayClassType.RED_GEM_FLAY
                    || m_propFlayType == BY_GameGlobalParam.PropFlayClassType.GLOD_FOUNTAIN)
                {
                    // Fountain and red-gem coins wait 0.8 s before flying.
                    hash.Add("delay", 0.8f);
                }
				iTween.MoveTo(gold, hash);
			}
		}
		
		public void DoTweenCallBack(System.Collections.Hashtable hashParam)
		{
			// Once the prop leaves PROP_NORMAL, arriving coins are ignored.
			if (m_iDropPropStatus != PROP_STATUS.PROP_NORMAL)
				return;
			BY_UIMediator.Instance.m_dropPanel.Eff_DropGet(this);
			CPrint.printWarning(TAG+"m_iCurArrivedGold =" + m_iCurArrivedGold);
			// The table comes from ChangeGold, so its gameobject entry is the coin that arrived;
			// it is hidden.
			if (hashParam != null && hashParam.Contains("gameobject"))
			{
				CPrint.printWarning(TAG+"g =" + (hashParam["gameobject"] as GameObject).name);
				(hashParam["gameobject"] as GameObject).SetActive(false);
			}
			m_iCurArrivedGold++;
			
			// Finishes only after as many completions as there are tracked coins. Destroy then
			// returns or removes every coin.
			if(m_iCurArrivedGold >= m_goldObj.Count)
			{
                BY_GameGlobalParam mGamePD = GDUtil.globalParams as BY_GameGlobalParam;
                InsideMsgUtil.SendInsideMsg(GOLD_REACH_TARGET, new object[] { m_iGoldVal, m_iPos, m_iShotId, m_iBetValue }, mGamePD.m_strFishChildKey);
                Destroy();
			}
		}

		public ReadyCreateGoldInfo GetReadyCreateGoldInfo()
		{
			// Reuses a recycled request when one is available, otherwise allocates a new one.
			if(m_readyCreateGoldIdle.Count > 0)
			{
				return m_readyCreateGoldIdle.Dequeue() as ReadyCreateGoldInfo;
			}
			else
			{
				return new ReadyCreateGoldInfo();
			}
		}
	}

	/// <summary>
	/// Holds one pending coin spawn: its type, parent, local position and a time value.
	/// </summary>
	public class ReadyCreateGoldInfo
	{
		public int iGoldType;
		public GameObject parent;
		public Vector3 pos;
		public float time;

		public ReadyCreateGoldInfo()
		{
		}

		/// <summary>
		/// Overwrites all four fields, so a recycled instance keeps no earlier data.
		/// </summary>
		public void Init(int iGoldType, GameObject parent, Vector3 pos, float time)
		{
			this.iGoldType = iGoldType;
			this.parent = parent;
			this.pos = pos;
			this.time = time;
		}
	}
}
