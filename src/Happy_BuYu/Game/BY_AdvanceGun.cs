using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.GlobalDefine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The normal cannon. For the local player it also shoots: while the play area is held it
    /// turns towards the pointer and fires at the fire rate; auto fire and the newbie guide fire
    /// without a click. A shot is sent to the child port and drawn at once ("advanceMyselfShot"),
    /// before the server echoes it.
    /// </summary>
    public class BY_AdvanceGun : BY_GunBase
    {
        private const string TAG = "BY_AdvanceGun ";

        /// <summary>
        /// Time between two shots when the server has not sent a fire speed, in milliseconds.
        /// </summary>
        public const int DEFAULT_FIRE_INTERVAL = 200;
        /// <summary>
        /// Shortest time between two shots, in milliseconds.
        /// </summary>
        public const int MIN_FIRE_INTERVAL = 50;
        /// <summary>
        /// Barrel index of a normal shot (the middle one of the split cannon's three).
        /// </summary>
        public const int MAIN_VIRTUAL_POS = 1;

        protected bool m_bPauseFire = false;
        private float m_fLastFireTime = -100f;
        private bool m_bNotMoneySent = false;

        public void SetPauseFire(bool bIsPause)
        {
            m_bPauseFire = bIsPause;
        }

        /// <summary>
        /// Turns the local cannon by iAddRotation degrees to the left or right.
        /// </summary>
        public void GunRotation(bool bIsLeft, int iAddRotation)
        {
            SetAngle(m_fAngle + (bIsLeft ? -iAddRotation : iAddRotation));
        }

        public override void UpdateGun()
        {
            if (!m_bSelf || !Input.GetMouseButton(0) || IsPointerOnUI())
            {
                return;
            }
            AimAt(Input.mousePosition);
            Shoot();
        }

        public override void AttackWitoutClick()
        {
            if (!m_bSelf)
            {
                return;
            }
            Shoot();
        }

        public override void AttackWitoutClick(Vector3 screenPosition)
        {
            if (!m_bSelf)
            {
                return;
            }
            AimAt(screenPosition);
            Shoot();
        }

        /// <summary>
        /// True when the pointer is over a UI widget rather than the play area.
        /// </summary>
        private bool IsPointerOnUI()
        {
            Camera uiCamera = BY_GameContain.Instance() != null ? BY_GameContain.Instance().m_uiCamera : null;
            if (uiCamera == null)
            {
                return false;
            }
            RaycastHit hit;
            Ray uiRay = uiCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(uiRay, out hit))
            {
                return hit.collider.gameObject.name != "gunShotClickArea";
            }
            return false;
        }

        /// <summary>
        /// Turns the cannon towards a screen position of the gun camera.
        /// </summary>
        protected void AimAt(Vector3 screenPosition)
        {
            Camera cam = BY_ShotContain.GetGunCamera();
            if (cam == null)
            {
                return;
            }
            Vector3 gunPos = GetMuzzlePos(MAIN_VIRTUAL_POS);
            Vector3 gunScreen = cam.WorldToScreenPoint(gunPos);
            Vector3 aimPos = cam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, gunScreen.z));
            Vector3 dir = aimPos - gunPos;
            if (dir.x * dir.x + dir.z * dir.z < 0.0001f)
            {
                return;
            }
            SetAngle(Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg);
        }

        /// <summary>
        /// Barrels fired by one shot, by index; the normal cannon has only the middle one.
        /// </summary>
        protected virtual int[] GetShotVirtualPos()
        {
            return new int[] { MAIN_VIRTUAL_POS };
        }

        /// <summary>
        /// Sends one shot (one bullet per barrel) if the player may fire now.
        /// </summary>
        protected void Shoot()
        {
            BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            if (myPlay == null || globalParams == null || m_bPauseFire || myPlay.m_bIsPauseFire)
            {
                return;
            }
            if (!myPlay.m_bAlreadySitedown || !myPlay.m_bUdpLoginSuccess || !myPlay.bShot())
            {
                return;
            }

            int iInterval = globalParams.m_iFireSpeed > 0 ? globalParams.m_iFireSpeed : DEFAULT_FIRE_INTERVAL;
            iInterval = Mathf.Max(MIN_FIRE_INTERVAL, iInterval + myPlay.iChangeFireFreq());
            if ((Time.time - m_fLastFireTime) * 1000f < iInterval)
            {
                return;
            }

            int[] arrVirtualPos = GetShotVirtualPos();
            if (globalParams.m_iShotMaxNum > 0 && myPlay.m_iCurExistsShot + arrVirtualPos.Length > globalParams.m_iShotMaxNum)
            {
                return;
            }

            int iShotLevel = myPlay.CalculateGunLevel();
            int iBetValue = myPlay.GetCurBetValue();
            if (globalParams.m_bIsFastMatchRoom)
            {
                if (myPlay.m_iFastMatchLeftShotNum < arrVirtualPos.Length)
                {
                    return;
                }
            }
            else if (myPlay.m_iCurGlodNum < iShotLevel * iBetValue * arrVirtualPos.Length)
            {
                // The broke state is shown once per run out of money.
                if (!m_bNotMoneySent)
                {
                    m_bNotMoneySent = true;
                    InsideMsgUtil.SendInsideMsg(BY_UIMediator.NOT_MONEY, null, globalParams.m_strFishChildKey);
                }
                else if (Input.GetMouseButtonDown(0))
                {
                    // A new touch while broke asks for gold: the relief once it is ready, else the top-up.
                    InsideMsgUtil.SendInsideMsg(BY_UIMediator.TRY_GET_MONEY, null, globalParams.m_strFishChildKey);
                }
                return;
            }
            m_bNotMoneySent = false;
            m_fLastFireTime = Time.time;

            for (int i = 0; i < arrVirtualPos.Length; i++)
            {
                UdpShotReqDef shotReq = new UdpShotReqDef();
                shotReq.cPos = (byte)m_iPos;
                shotReq.cShotID = (byte)myPlay.GetShotMainID();
                shotReq.sAngleValue = (short)Mathf.RoundToInt(m_fAngle);
                shotReq.cShotLevel = (byte)iShotLevel;
                shotReq.cPenetrateNum = 1;
                shotReq.usBetValue = (ushort)iBetValue;
                shotReq.usShotBodyType = (ushort)GetPlayerGunID(m_iPos);
                shotReq.cVirtualPos = (byte)arrVirtualPos[i];

                myPlay.SetAlreadyShotReq(true, arrVirtualPos[i]);
                DispatcherUtil.SendMsg(CMDDef.UDP_SHOT_REQ, shotReq, globalParams.m_strFishChildKey);
                InsideMsgUtil.SendInsideMsg(BY_GameUdpGunCommand.ADVANCE_MYSELF_SHOT, shotReq, globalParams.m_strFishChildKey);
            }
        }
    }
}
