/*
 * Carries a nuclear-bomb support item from throw to blast. SetSupportInfo scales the blast radius
 * to the screen, converts the aim point to screen coordinates and starts a timer chain: a shadow
 * effect, then the bomb body, then sound and camera shake. Only after that chain sets the
 * COLLISIONED state does CollisionObject pick the fish inside the circle, up to a randomly drawn
 * HP budget, and send them to the server in one message. Bombs thrown from other seats are marked
 * for destruction without any collision work. The pooled effect objects are returned once the
 * body's final timer fires.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Happy_BuYu.Game;
using PokerCommon.Util;
using PokerCommon.Music;
using Sdk;
using Happy_BuYus.Util;

namespace Happy_BuYu.Game
{
    public class BY_SupportNuclear : BY_SupportBase, IMyTweenCallBack
    {
        const string TAG = "BY_SupportNuclear ";
        /// <summary>
        /// Base radius for a screen 1200 pixels wide.
        /// </summary>
        public const int g_iCollisionRadius = 500;//碰撞范围
        public const string path_NbModel = "Game/zhiyuan/prefab/hedan/eff_hedan_baozha";
        const string path_NbPlaneModel = "Game/zhiyuan/prefab/hedan/eff_hedan_HZJ_UI";
        
        //半径屏幕适配
        public static int m_iCollisionRadius = 0; 

        /// <summary>
        /// READY_THROW is also the state the bomb returns to after its collision is handled.
        /// </summary>
        enum NuclearStatus
        {
            READY_THROW, //未释放
            THROW,  //投放
            EXPLOSION,  //爆炸
            COLLISIONED //碰撞
        }
        //状态
        NuclearStatus mineStatus; //现在的状态

        GameObject m_ShaowEffect; //假影

        //碰撞点
        CollisionPoint m_CollisionPoint = new CollisionPoint();
        

        public override void SetSupportInfo(SupportGeneralInfo supportGeneralInfo, GameObject parent)
        {      
            // Set before the base call; it stays THROW until the timer chain moves it to
            // COLLISIONED.
            mineStatus = NuclearStatus.THROW;

            base.SetSupportInfo(supportGeneralInfo, parent);
            
            BY_GameTableItem gameTableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode playerNode = gameTableItem.m_ArrSPlayers[m_iPos] as BY_GamePlayerNode;
            
            // Integer math, multiplying first: on a 1920-wide screen, 500*1920/1200 = 800. The
            // field is static, so every bomb shares it.
            m_iCollisionRadius = g_iCollisionRadius * GlobalVO.BY_GlobalData.w_Screen / 1200;

            //计算碰撞点
            Vector3 aimScreenPos = BY_GameContain.m_instance.m_bgContain.fiveCamera.WorldToScreenPoint(m_aimPos);
            // Truncated to whole pixels for the circle test in CollisionObject.
            m_CollisionPoint.x = (int)aimScreenPos.x;
            m_CollisionPoint.y = (int)aimScreenPos.y;

            Init(parent.transform, aimScreenPos);
        }
        
        /// <summary>
        /// vec is the aim point in screen coordinates.
        /// </summary>
        void Init(Transform parent, Vector3 vec)
        {
            //假影
            m_ShaowEffect = BY_GameContain.Instance().GetGameObject(path_NbPlaneModel);
            Vector3 localScale = m_ShaowEffect.transform.localScale;
            // The local scale is saved and restored around the reparenting.
            m_ShaowEffect.transform.parent = BY_DropPanel.self.transform;
            m_ShaowEffect.transform.localScale = localScale;
            Sdk.Tools.setLayerRecursively(m_ShaowEffect, BY_DropPanel.self.gameObject.layer);
            m_ShaowEffect.transform.localPosition = Vector3.zero;
            

            // The body stays hidden until the shadow's 3.5 s timer ends.
            m_body = BY_GameContain.Instance().GetGameObject(path_NbModel);
            m_body.SetActive(false);
            
            m_body.transform.parent = parent;    

            //设置层级为Effect
            BY_GameObjectUtil.SetLayer(m_body.transform, "Effect2");
            m_body.transform.localScale = Vector3.one;
            float shaow_rotY = 0;

            // vec.x*2 below the screen width means the aim point lies in the left half. The two
            // halves use mirrored body angles and a shadow tilt of +30 or -30 degrees on z.
            if (vec.x + vec.x < GlobalVO.BY_GlobalData.w_Screen)
            {
                m_body.transform.localPosition = Sdk.Tools.GetVector3(m_aimPos.x, -98, m_aimPos.z);
                m_body.transform.localEulerAngles = Sdk.Tools.GetVector3(340, 315, 20);

                m_ShaowEffect.transform.localEulerAngles = Sdk.Tools.GetVector3(shaow_rotY, 0, 30);
            }
            else
            {
                m_body.transform.localPosition = Sdk.Tools.GetVector3(m_aimPos.x, -98, m_aimPos.z);
                m_body.transform.localEulerAngles = Sdk.Tools.GetVector3(340, 50, 340);

                m_ShaowEffect.transform.localEulerAngles = Sdk.Tools.GetVector3(shaow_rotY, 0, -30);
            }
     
            m_ShaowEffect.SetActive(true);
            // First stage of the chain: the shadow shows for 3.5 s.
            USTimeListener.Get(m_ShaowEffect, 3.5f, false).onTimeOut += OnTimeOutCallBack;

            MusicManage.PlayMusicByNum("by_n_bomb_throw");          
        }    
       
        //定时回调
        private void OnTimeOutCallBack(USTimeListener sender)
        {
            // The four stages are told apart by sender. When the shadow is done, the body is shown
            // and a 1 s wait starts; then the explosion sound and camera shake play and a 0.5 s
            // wait starts; then COLLISIONED is set and the body gets a last 1 s timer, whose end
            // returns both pooled objects. Collision thus opens about 5 s after the throw (3.5 + 1
            // + 0.5), and cleanup follows about 1 s later.
            if (sender.gameObject == m_ShaowEffect)
            {
                m_body.SetActive(true);
                go_Invoke_PlayEffMusic = new GameObject("Go_Invoke_PlayEffMusic");
                USTimeListener.Get(go_Invoke_PlayEffMusic, 1,true).onTimeOut += OnTimeOutCallBack;
            }
            else if (sender.gameObject == go_Invoke_PlayEffMusic)
            {
                MusicManage.PlayMusicByNum("by_explosion");
                // The shake asset is loaded on each explosion and imported before DoShake.
                BY_SupportContain.m_shake.shakeData = AssetUtil.GetAsset(0, "Game/cameraShake/shake") as ShakeData;
                BY_SupportContain.m_shake.ImportShakeData();                  
                BY_SupportContain.m_shake.DoShake();
                go_Invoke_StartCollision = new GameObject("Go_Invoke_StartCollision");
                USTimeListener.Get(go_Invoke_StartCollision, 0.5f, true).onTimeOut += OnTimeOutCallBack;                
            }
            else if (sender.gameObject == go_Invoke_StartCollision)
            {         
                mineStatus = NuclearStatus.COLLISIONED;
                USTimeListener.Get(m_body, 1, false).onTimeOut += OnTimeOutCallBack;
            }
            else if (sender.gameObject == m_body)
            {
                DestoryRes();
                
            }
        }

        private GameObject go_Invoke_StartCollision, go_Invoke_PlayEffMusic;
        
        //碰撞逻辑
        public override bool CollisionObject(List<BY_IBumped> bumpedObjs)
        {
            // Returns false until the timer chain sets COLLISIONED.
            if (mineStatus != NuclearStatus.COLLISIONED)
            {
                return false;
            } 
            
            // A bomb from another seat just ends: its status becomes DESTROY, no fish are chosen
            // and no message is sent.
            if (m_iPos != GDUtil.myPlay.m_iTableNumExtra)
            {
                //不是自己放的核弹不做处理显示
                mineStatus = NuclearStatus.READY_THROW;
                m_status = SUPPORT_STATUS.DESTROY;
                return false;
            }

            int curHP = 0;
            int totalHP = GetSupposeTotalHP();          
            List<BY_FishBase> deadFish = new List<BY_FishBase>();

            // Scans in list order and stops once 31 fish are picked or the HP budget is reached.
            // Fish types 27, 28 and 29 are never included. A fish whose HP would push the sum over
            // budget is skipped while the scan continues, so later, smaller fish can still fill
            // the budget. Example: with a budget of 150 and hits of HP 100, 80 and 40, the bomb
            // takes 100 and 40 for a sum of 140.
            for (int i = 0; i < bumpedObjs.Count && deadFish.Count <= 30 && curHP < totalHP; i++)
            {
                if (BY_FishCollision.PtInCircle(bumpedObjs[i].GetCollision(), m_CollisionPoint, m_iCollisionRadius))
                {
                    BY_FishBase fish = (bumpedObjs[i] as BY_FishBase);
                    //大鲨鱼电磁鱼不能炸
                    if (fish.m_iFishType == 29 || fish.m_iFishType == 28 || fish.m_iFishType == 27)
                    {
                        continue;
                    }    

                    //如果总血量超出 totalHP跳出
                    if (curHP + fish.GetHP() > totalHP)
                        continue;

                    deadFish.Add(bumpedObjs[i] as BY_FishBase);
                    curHP += fish.GetHP();
                }
            }


            //发送播放核弹的消息及死亡鱼
            BombFishReq bombFishReq = new BombFishReq();
            bombFishReq.cMsgType = 39;
            // The seat goes in the high bits and the fish count in the low five: seat 2 with 7
            // fish gives (2<<5)|7 = 71. The loop allows at most 31 fish, which fits in five bits;
            // the byte cast drops any seat bits above the eighth.
            bombFishReq.cPosAndcNum = (byte)((GDUtil.myPlay.m_iTableNumExtra << 5) | deadFish.Count);    //位置号|死亡鱼个数
            bombFishReq.sPropId = (ushort)m_iPropId;                //道具
            bombFishReq.cShotId = (byte)(GDUtil.myPlay as BY_GamePlayerNode).GetShotMainID();                    //使用的炮台id
            List<object> vParams = new List<object>();
            vParams.Add(bombFishReq);

            // One record per picked fish follows the header in vParams, in pick order.
            for (int i = 0; i < deadFish.Count; i++)
            {
                UdpShotDeadFishInfoDef finfo = new UdpShotDeadFishInfoDef();
                BY_FishBase fish = deadFish[i];
                finfo.sFishType = (ushort)fish.m_iFishType;
                finfo.iFishMainID = (uint)fish.m_iMainID;
                finfo.cFishSubID = (byte)fish.m_iSubID;
                finfo.cExtraInfo = 0;
                vParams.Add(finfo);
            }

            (GDUtil.myPlay as BY_GamePlayerNode).m_iBombFishType = 368;
            // Message 39 is sent with the room's fish key, right after the player's bomb type is
            // set to 368.
            DispatcherUtil.SendMsg(39, vParams, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);//子弹碰撞            

            // Leaving COLLISIONED makes later calls return false, so each bomb sends at most one
            // message.
            mineStatus = NuclearStatus.READY_THROW;
            m_status = SUPPORT_STATUS.DESTROY;
            return true;
        }
        
        /// <summary>
        /// Draws the HP budget. Range(1, 101) returns a value from 1 to 100, so each value is one
        /// percent; a draw of 60 falls in the 50–77 band and gives 200.
        /// </summary>
        private int GetSupposeTotalHP()
        {
            int total = 0;
            int randNum = UnityEngine.Random.Range(1, 101);   //random distribution
            if (randNum < 20)                          //19%
            {
                total = 130;
            }
            else if (randNum < 50)                     //30%
            {
                total = 150;
            }
            else if (randNum < 78)                     //28%
            {
                total = 200;
            }   
            else if (randNum < 87)                     //9%
            {
                total = 250;
            }
            else if (randNum < 92)                     //5%
            {
                total = 300;
            }
            else if (randNum < 94)                     //2%
            {
                total = 350;
            }
            else if (randNum < 96)                     //2%
            {
                total = 400;
            }
            else if (randNum < 98)                     //2%
            {
                total = 450;
            }
            else if (randNum < 99)                     //1%
            {
                total = BY_SupportNuclear.g_iCollisionRadius;
            }
            else                                       //2%
            {
                total = 600;
            }                      
            return total;
        }
        
        public void DoTweenCallBack(System.Collections.Hashtable hashParam)
        {
                                   
        }
	

        /// <summary>
        /// Returns each pooled object and clears its field, so a repeated call does nothing.
        /// </summary>
        private void DestoryRes()
        {
            if (m_body != null)
            {
                BY_GameContain.Instance().ReturnGameObject(path_NbModel, m_body, true);
                m_body = null;
            }
            if (m_ShaowEffect != null)
            {
                BY_GameContain.Instance().ReturnGameObject(path_NbPlaneModel, m_ShaowEffect, true);
                m_ShaowEffect = null;
            }
        }
        

        public int Compare(BY_FishBase fish1, BY_FishBase fish2)
        {
            int fish1Grade = fish1.GetHP();
            int fish2Grade = fish2.GetHP();
            if (fish1Grade < fish2Grade)
            {
                return -1;
            }
            else if (fish1Grade == fish2Grade)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

}
