using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.GlobalDefine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Bullets in flight. They move across the screen of the gun camera and bounce off its
    /// edges. The local player's bullets explode on the first fish they touch: a net opens and
    /// the fish inside it are sent to the child port as a hit request (the server decides which
    /// die). Other players' bullets explode when the server reports their hit.
    /// </summary>
    public class BY_ShotContain
    {
        private const string TAG = "BY_ShotContain ";

        public static BY_ShotContain m_instance = null;

        public const string SHOT_PATH = "Game/shot/prefab/shot_";

        /// <summary>
        /// Bullet speed in screen widths per logic frame.
        /// </summary>
        public const float SHOT_SPEED = 0.025f;
        /// <summary>
        /// A bullet touches a fish within this part of the screen width of a collision point.
        /// </summary>
        public const float HIT_RADIUS = 0.02f;
        /// <summary>
        /// Radius of the net, as part of the screen width.
        /// </summary>
        public const float NET_RADIUS = 0.06f;
        /// <summary>
        /// At most this many fish go into one hit request.
        /// </summary>
        public const int MAX_NET_FISH = 30;

        public class Shot
        {
            public int iShotID;
            public int iPos;
            public int iBetValue;
            public int iShotLevel;
            public int iPenetrateNum;
            public int iVirtual;
            public BY_GameGlobalParam.ShotClassType shotType;
            public bool bSelf;
            /// <summary>
            /// Position and direction on the gun camera's screen, in pixels.
            /// </summary>
            public Vector2 screenPos;
            public Vector2 direction;
            /// <summary>
            /// Distance of the bullet plane from the gun camera.
            /// </summary>
            public float fDepth;
            public GameObject body;
            public string strKey;
            /// <summary>
            /// Fish the bullet last went through, so a penetrating bullet hits each fish once.
            /// </summary>
            public BY_FishBase lastHitFish;
        }

        public List<Shot> m_lisShots = new List<Shot>();

        private GameObject m_shotContain;
        private List<CollisionPoint> m_lisShotPoint = new List<CollisionPoint>() { new CollisionPoint() };
        private List<BY_FishBase> m_lisNetFish = new List<BY_FishBase>();

        public BY_ShotContain()
        {
            m_shotContain = new GameObject("shotContain");
            m_instance = this;
        }

        public static Camera GetGunCamera()
        {
            BY_GameContain gameContain = BY_GameContain.Instance();
            if (gameContain != null && gameContain.m_gunCamera != null && gameContain.m_gunCamera.GetComponent<Camera>() != null)
            {
                return gameContain.m_gunCamera.GetComponent<Camera>();
            }
            return Camera.main;
        }

        /// <summary>
        /// A bullet leaves the gun at vStartPos (world) heading fAngle degrees (y rotation, 0
        /// along +z).
        /// </summary>
        public void AddShot(BY_GameTableItem.BaseShot baseShot, Vector3 vStartPos, float fAngle)
        {
            Shot shot = new Shot();
            shot.iShotID = baseShot.iShotID;
            shot.iPos = baseShot.iPos;
            shot.iBetValue = baseShot.iBetValue;
            shot.iShotLevel = baseShot.iShotLevel;
            shot.iPenetrateNum = Mathf.Max(1, baseShot.iPenetrateNum);
            shot.iVirtual = baseShot.iVirtual;
            shot.shotType = baseShot.iShotType;
            shot.bSelf = (GDUtil.myPlay != null && baseShot.iPos == GDUtil.myPlay.m_iTableNumExtra);

            Vector3 worldDir = new Vector3(Mathf.Sin(fAngle * Mathf.Deg2Rad), 0, Mathf.Cos(fAngle * Mathf.Deg2Rad));
            Camera cam = GetGunCamera();
            if (cam != null)
            {
                Vector3 screenStart = cam.WorldToScreenPoint(vStartPos);
                Vector3 screenAhead = cam.WorldToScreenPoint(vStartPos + worldDir);
                shot.screenPos = new Vector2(screenStart.x, screenStart.y);
                shot.direction = new Vector2(screenAhead.x - screenStart.x, screenAhead.y - screenStart.y);
                shot.fDepth = screenStart.z;
            }
            if (shot.direction.sqrMagnitude < 0.0001f)
            {
                shot.direction = new Vector2(worldDir.x, worldDir.z);
            }
            shot.direction.Normalize();

            int iBodyType = baseShot.iShotBodyType > 0 ? baseShot.iShotBodyType : BY_GunBase.GetPlayerGunID(baseShot.iPos);
            shot.strKey = SHOT_PATH + iBodyType;
            if (BY_GameContain.Instance() != null)
            {
                shot.body = BY_GameContain.Instance().GetGameObject(shot.strKey);
            }
            if (shot.body != null)
            {
                shot.body.transform.parent = m_shotContain.transform;
                shot.body.transform.position = vStartPos;
                shot.body.transform.rotation = Quaternion.Euler(new Vector3(0, fAngle, 0));
                shot.body.SetActive(true);
            }
            m_lisShots.Add(shot);
        }

        /// <summary>
        /// One logic frame: bullets move and bounce, and the local player's bullets check the
        /// fish.
        /// </summary>
        public void Update(List<BY_FishBase> lisFishs)
        {
            float fWidth = Screen.width;
            float fHeight = Screen.height;
            for (int i = 0; i < m_lisShots.Count; i++)
            {
                Shot shot = m_lisShots[i];
                shot.screenPos += shot.direction * SHOT_SPEED * fWidth;
                if (shot.screenPos.x < 0 || shot.screenPos.x > fWidth)
                {
                    shot.direction.x = -shot.direction.x;
                    shot.screenPos.x = Mathf.Clamp(shot.screenPos.x, 0, fWidth);
                }
                if (shot.screenPos.y < 0 || shot.screenPos.y > fHeight)
                {
                    shot.direction.y = -shot.direction.y;
                    shot.screenPos.y = Mathf.Clamp(shot.screenPos.y, 0, fHeight);
                }
                PlaceBody(shot);
            }

            for (int i = m_lisShots.Count - 1; i >= 0; i--)
            {
                Shot shot = m_lisShots[i];
                if (!shot.bSelf)
                {
                    continue;
                }
                BY_FishBase hitFish = FindHitFish(shot, lisFishs);
                if (hitFish == null)
                {
                    continue;
                }
                shot.lastHitFish = hitFish;
                HitFish(shot, lisFishs);
                shot.iPenetrateNum--;
                if (shot.iPenetrateNum <= 0 || shot.shotType != BY_GameGlobalParam.ShotClassType.SHOT_PENETRATE)
                {
                    RemoveAt(i);
                }
            }
        }

        private void PlaceBody(Shot shot)
        {
            if (shot.body == null)
            {
                return;
            }
            Camera cam = GetGunCamera();
            if (cam == null)
            {
                return;
            }
            shot.body.transform.position = cam.ScreenToWorldPoint(new Vector3(shot.screenPos.x, shot.screenPos.y, shot.fDepth));
            // The body points the way it flies on screen.
            float fScreenAngle = Mathf.Atan2(shot.direction.x, shot.direction.y) * Mathf.Rad2Deg;
            shot.body.transform.rotation = Quaternion.Euler(new Vector3(0, fScreenAngle, 0));
        }

        private BY_FishBase FindHitFish(Shot shot, List<BY_FishBase> lisFishs)
        {
            m_lisShotPoint[0].x = (int)shot.screenPos.x;
            m_lisShotPoint[0].y = (int)shot.screenPos.y;
            int iRadius = (int)(HIT_RADIUS * Screen.width);
            for (int i = 0; i < lisFishs.Count; i++)
            {
                BY_FishBase fish = lisFishs[i];
                if (fish == shot.lastHitFish || !IsFishHitable(fish))
                {
                    continue;
                }
                List<CollisionPoint> points = fish.GetCollision();
                if (BY_FishCollision.OccurCollision(m_lisShotPoint, points) || BY_FishCollision.PtInCircle(points, m_lisShotPoint[0], iRadius))
                {
                    return fish;
                }
            }
            return null;
        }

        private static bool IsFishHitable(BY_FishBase fish)
        {
            switch (fish.m_fishStatus)
            {
                case BY_FishBase.FishStatus.DEAD_FISH_STATUS:
                case BY_FishBase.FishStatus.FISH_DESTROY_STATUS:
                case BY_FishBase.FishStatus.FISH_OUT_BOARD_STATUS:
                case BY_FishBase.FishStatus.SPASTICITY_FISH_STATUS:
                case BY_FishBase.FishStatus.ENTER_SCREEN_STATUS:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The local player's bullet explodes: the net opens and every fish in it goes into the
        /// hit request.
        /// </summary>
        private void HitFish(Shot shot, List<BY_FishBase> lisFishs)
        {
            OpenNet(shot);

            m_lisShotPoint[0].x = (int)shot.screenPos.x;
            m_lisShotPoint[0].y = (int)shot.screenPos.y;
            int iNetRadius = (int)(NET_RADIUS * Screen.width);
            m_lisNetFish.Clear();
            for (int i = 0; i < lisFishs.Count && m_lisNetFish.Count < MAX_NET_FISH; i++)
            {
                if (IsFishHitable(lisFishs[i]) && BY_FishCollision.PtInCircle(lisFishs[i].GetCollision(), m_lisShotPoint[0], iNetRadius))
                {
                    m_lisNetFish.Add(lisFishs[i]);
                }
            }
            if (shot.lastHitFish != null && !m_lisNetFish.Contains(shot.lastHitFish))
            {
                m_lisNetFish.Insert(0, shot.lastHitFish);
            }

            UdpShotNetReqDef shotNetReq = new UdpShotNetReqDef();
            shotNetReq.cPos = (byte)shot.iPos;
            shotNetReq.cShotID = (byte)shot.iShotID;
            shotNetReq.usBetValue = (ushort)shot.iBetValue;
            shotNetReq.cFishNum = (byte)m_lisNetFish.Count;
            List<object> vParams = new List<object>();
            vParams.Add(shotNetReq);
            for (int i = 0; i < m_lisNetFish.Count; i++)
            {
                BY_FishBase fish = m_lisNetFish[i];
                UdpShotDeadFishInfoDef fishInfo = new UdpShotDeadFishInfoDef();
                fishInfo.sFishType = (ushort)fish.m_iFishType;
                fishInfo.iFishMainID = (uint)fish.m_iMainID;
                fishInfo.cFishSubID = (byte)fish.m_iSubID;
                fishInfo.cExtraInfo = 0;
                vParams.Add(fishInfo);
                fish.Hit();
            }
            DispatcherUtil.SendMsg(CMDDef.UDP_HIT_REQ, vParams, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
        }

        private void OpenNet(Shot shot)
        {
            BY_GameContain gameContain = BY_GameContain.Instance();
            if (gameContain == null)
            {
                return;
            }
            Vector3 position = Vector3.zero;
            if (shot.body != null)
            {
                position = shot.body.transform.position;
            }
            else if (GetGunCamera() != null)
            {
                position = GetGunCamera().ScreenToWorldPoint(new Vector3(shot.screenPos.x, shot.screenPos.y, shot.fDepth));
            }
            NetGeneralInfo netGeneralInfo = gameContain.GetIdleNetGeneral();
            netGeneralInfo.iNetID = shot.iShotID;
            netGeneralInfo.iPos = shot.iPos;
            netGeneralInfo.netType = default(BY_GameGlobalParam.NetClassType);
            netGeneralInfo.position = position;
            netGeneralInfo.iBetValue = (uint)shot.iBetValue;
            gameContain.AddNetGeneral(netGeneralInfo);
        }

        private void RemoveAt(int iIndex)
        {
            Shot shot = m_lisShots[iIndex];
            if (shot.body != null && BY_GameContain.Instance() != null)
            {
                BY_GameContain.Instance().ReturnGameObject(shot.strKey, shot.body, true);
            }
            m_lisShots.RemoveAt(iIndex);
        }

        /// <summary>
        /// Every bullet of table seat iPos goes (the player left).
        /// </summary>
        public void RemoveShot(int iPos)
        {
            for (int i = m_lisShots.Count - 1; i >= 0; i--)
            {
                if (m_lisShots[i].iPos == iPos)
                {
                    RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The local player's bullets go (the server reset the player's shots).
        /// </summary>
        public void ClearSelfShot()
        {
            for (int i = m_lisShots.Count - 1; i >= 0; i--)
            {
                if (m_lisShots[i].bSelf)
                {
                    RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Another player's bullet hit: it explodes where it is now.
        /// </summary>
        public void Explosion(int iShotId, int iPos)
        {
            for (int i = 0; i < m_lisShots.Count; i++)
            {
                if (m_lisShots[i].iShotID == iShotId && m_lisShots[i].iPos == iPos)
                {
                    OpenNet(m_lisShots[i]);
                    RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// A related fish (electric eel) died in the last hit; its chain needs no bullet of its
        /// own here.
        /// </summary>
        public void OnRelateFishDead()
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "OnRelateFishDead");
            }
        }

        /// <summary>
        /// One electric chain (numb fish iMainID) is over.
        /// </summary>
        public void OnElectric(int iMainID)
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "OnElectric main:" + iMainID);
            }
        }

        /// <summary>
        /// Level (cost multiplier) of the local player's shot iShotId; 1 when unknown.
        /// </summary>
        public int GetShotLevlByID(int iShotId)
        {
            BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
            int iLevel = 0;
            if (myPlay != null && myPlay.m_dicShotLevelHistroy.TryGetValue(iShotId, out iLevel))
            {
                return iLevel;
            }
            return 1;
        }
    }
}
