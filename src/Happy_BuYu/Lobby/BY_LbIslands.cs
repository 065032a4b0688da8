/*
 * Creates the island wrapper classes and runs the lobby seagulls. GetIslandClass maps island IDs 1
 * to 5 to a BY_LbIslandBase subclass and copies the availability flag onto it; each override shown
 * calls only its base method. SeamewTrackManage keeps a pool of BossAppearTrack objects split into
 * unused and used lists: LoadAllTrackData or SetData fills it, GetFreeSeamewTrack checks a random
 * track out, and FreeUseTrack returns one by ID. BY_LbSeaMew takes such a track, creates a seagull
 * at its first frame, steps one frame per UpdateSeamew call, and returns the track in
 * DestroySeamew.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PokerCommon.Util;


namespace Happy_BuYu.Lobby
{
    public class BY_LbIslands
    {
        public static BY_LbIslandBase GetIslandClass(GameObject island, int id,int roomtype,Vector3 zoomPos,bool available)
        {
            // Any ID outside 1 to 5 returns null.
            switch (id)
            {
				case 1:
                    return new MysteryVolcano(island, id, roomtype, zoomPos) { available = available };
                case 2:
					return new KingOfKing  (island, id, roomtype, zoomPos) {available=available};
				case 3:
					return new GoldenCoast  (island, id, roomtype, zoomPos) {available=available};
				case 4:
					return new PrehistoricRelic  (island, id, roomtype, zoomPos) {available=available};
				case 5:
					return new SecretChasm  (island, id, roomtype, zoomPos) {available=available};
                default:
                    return null;
            }
        }
    }


    #region 各类岛屿的
    //神秘火山
    public class MysteryVolcano : BY_LbIslandBase
    {
        public MysteryVolcano(GameObject island, int id, int roomtype,Vector3 zoomPos)
            : base(island, id, roomtype, zoomPos)
        {
        }

        public override void Update()
        {          
            base.Update();
        }

        public override void ResetIsland()
        {
            base.ResetIsland();
        }
    }
    //虫拇勒呱
    public class KingOfKing : BY_LbIslandBase
    {
        public KingOfKing(GameObject island, int id, int roomtype, Vector3 zoomPos) 
		:base(island, id, roomtype, zoomPos)
        {
        }

        public override void SelectIsland()
        {
            base.SelectIsland();
        }

        public override void ResetIsland()
        {
            base.ResetIsland();
        }

        public override void Update()
        {
            base.Update();
        }
    }
    //财神岛
	public class GoldenCoast : BY_LbIslandBase
	{
		private GameObject m_goBossEff;
		private Animation m_bossAnimation2;

		private Animation m_aniHuxi;
		public GoldenCoast(GameObject island, int id, int roomtype, Vector3 zoomPos) : base(island, id, roomtype, zoomPos)
		{
		}

		public override void SelectIsland()
		{
			base.SelectIsland();
		}
		
		public override void ResetIsland()
		{
			base.ResetIsland();
		}
	}
    //恐龙岛
	public class PrehistoricRelic : BY_LbIslandBase
	{
		public GameObject m_goBossEff;
		private Animation m_aniHuxi;
		public PrehistoricRelic(GameObject island, int id, int roomtype, Vector3 zoomPos) : base(island, id, roomtype, zoomPos)
		{
		}

		public override void SelectIsland()
		{
			base.SelectIsland();
		}
		
		public override void ResetIsland()
		{
			base.ResetIsland();
		}
	}
    //秘境岛
	public class SecretChasm : BY_LbIslandBase
	{
		public SecretChasm(GameObject island, int id, int roomtype, Vector3 zoomPos) : base(island, id, roomtype, zoomPos)
		{
		}
		
		public override void SelectIsland()
		{
			base.SelectIsland();
		}
		
		public override void ResetIsland()
		{
			base.ResetIsland();
		}
		
		public override void Update()
		{
			base.Update();
		}
	}

    #endregion

	public class BY_LbSeaMew
	{
		private GameObject m_goSeaMew;

		private BossAppearTrack m_track;

		private int m_iTrackFrame;

		public bool m_bFinished;

		/// <summary>
		/// A null or empty track marks the bird finished at once and creates no object, so later
		/// updates and DestroySeamew have nothing to move or free.
		/// </summary>
		public BY_LbSeaMew(GameObject parent,BossAppearTrack track)
		{
			if (track == null || track.lisPostion.Count <= 0)
			{
                Debug.LogError("GetFreeSeamewTrack NULL");

				m_bFinished = true;
				return;
			}

			m_track = track;

            m_goSeaMew = GameObject.Instantiate(AssetUtil.GetAsset(AssetUtil.BYASSETS, "NewLobby/seamew/seamew")) as GameObject;
			m_goSeaMew.transform.parent = parent.transform;
			m_goSeaMew.transform.localScale = Vector3.one;
			m_goSeaMew.transform.localPosition = track.lisPostion[0];
			m_goSeaMew.transform.eulerAngles = track.lisRotation[0];
            m_goSeaMew.SetActive(true);
		}

		public void UpdateSeamew()
		{
			// Frame 0 is placed by the constructor, so the first call shows frame 1. With 5
			// positions, calls 1 to 4 move the bird and call 5 marks it finished and hides it;
			// lisRotation needs at least as many entries as lisPostion.
			m_iTrackFrame++;

			if (m_bFinished == false && m_track != null && m_goSeaMew != null && m_iTrackFrame < m_track.lisPostion.Count)
			{
				m_goSeaMew.transform.position = m_track.lisPostion[m_iTrackFrame];
				m_goSeaMew.transform.eulerAngles = m_track.lisRotation[m_iTrackFrame];
			}
			else
			{
				m_bFinished = true;

				if (m_goSeaMew != null && m_goSeaMew.activeSelf)
				{
					m_goSeaMew.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Destroys the bird and returns its track to the pool by ID so another bird can draw it.
		/// </summary>
		public void DestroySeamew()
		{
			if (m_goSeaMew != null)
			{
				GameObject.Destroy(m_goSeaMew);
				m_goSeaMew = null;
			}

			if (m_track != null)
			{
				SeamewTrackManage.FreeUseTrack(m_track.iTrackID);
				m_track = null;
			}
		}
	}

	public class SeamewTrackManage
	{
		public static List<BossAppearTrack> m_lisUnusedTrack = new List<BossAppearTrack>();

		public static List<BossAppearTrack> m_lisUsedTrack = new List<BossAppearTrack>();

		public static BossAppearTrack GetFreeSeamewTrack()
		{
			BossAppearTrack track=null;

			if (m_lisUnusedTrack.Count > 0)
			{
				// Random.Range with int bounds excludes the upper bound, so any pool index can be
				// drawn; the chosen track moves from the unused to the used list, and an empty
				// pool returns null.
				int random = UnityEngine.Random.Range(0, m_lisUnusedTrack.Count);

				track = m_lisUnusedTrack[random];

				m_lisUsedTrack.Add(m_lisUnusedTrack[random]);
				m_lisUnusedTrack.RemoveAt(random);
			}
			
			return track;
		}

		public static void FreeUseTrack(int iTrackID)
		{
			// Moves the first used track with a matching ID back to the unused list; an unknown ID
			// changes nothing.
			for (int i = 0; i < m_lisUsedTrack.Count; ++i)
			{
				if (m_lisUsedTrack[i].iTrackID == iTrackID)
				{
					m_lisUnusedTrack.Add(m_lisUsedTrack[i]);
					m_lisUsedTrack.RemoveAt(i);

					return;
				}
			}
		}

        public static void SetData(ref BossAppearanceData trackData)
        {
            m_lisUnusedTrack.Clear();
            m_lisUsedTrack.Clear();
            // The pool is now the data's own list object, so checking tracks out and in removes
            // from and adds to trackData.lisBossAppearAni.
            m_lisUnusedTrack = trackData.lisBossAppearAni;
        }

		public static void LoadAllTrackData()
		{
			// Reloading is skipped while any unused track remains, and also when the asset is
			// missing.
			if (m_lisUnusedTrack.Count > 0)
			{
				return;
			}

            UnityEngine.Object obj = AssetUtil.GetAsset(AssetUtil.BYASSETS, "NewLobby/seamew/seamew_track");

			if (obj == null)
			{
				return;
			}

			BossAppearanceData data = obj as BossAppearanceData;

			m_lisUsedTrack.Clear();
			m_lisUnusedTrack = data.lisBossAppearAni;
		}
	}
}
