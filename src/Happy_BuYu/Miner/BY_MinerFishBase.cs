/*
 * Drives one fish in the miner mode from setup to removal. SetFishData must run first: it resets
 * status, resolves a start position from locus config or a screen-edge fallback, instantiates the
 * model, hides effect children, collects PointN bones and starts the first animation. Each frame
 * UpdateDelay dispatches on m_fishStatus: normal fish refresh screen-space collision points and
 * loop along locusPosition, dying fish shrink and fly toward finalPosition until handed to
 * UI_GoldenMiner, and exploded fish are handed over once their fade period has passed. Freeze and
 * caught transitions change only status and animation, FindLocusPoint derives a horizontal swim
 * range from vertically overlapping obstacles, and DestoryDelay releases the model.
 */
using System;
using PokerCommon.Util;
using Happy_BuYu.Game;
using UnityEngine;
using PokerCommon.Net;
using PokerUtil;

namespace Happy_BuYu.Miner
{
	public class BY_MinerFishBase:BY_FishBase
	{
		/// <summary>
		/// 鱼的状态
		/// </summary>
		public enum TYPE_MinerFishStatus : int
		{
			/// <summary>
			/// 正常。
			/// </summary>
			TYPE_Normal_STATUS = 1,
			/// <summary>
			/// 捕到此鱼。
			/// </summary>
			TYPE_Caught_STATUS 				= 2,
			/// <summary>
			/// 被冻住的鱼。
			/// </summary>
			TYPE_Freeze_STATUS 				= 3,
			/// <summary>
			/// 渔死亡.
			/// </summary>
			TYPE_Death_STATUS 				= 4,
			/// <summary>
			/// 被炸死.
			/// </summary>
			TYPE_explodeDeath_STATUS		= 5,
		}

		/// <summary>
		/// 鱼的方向.
		/// </summary>
		public enum TYPE_Direction : int
		{
			/// <summary>
			/// 往左游动.
			/// </summary>
			TYPE_Left = 1,
			/// <summary>
			/// 往右游动.
			/// </summary>
			TYPE_Right = 2,
		}

		/// <summary>
		/// 鱼群基础配置位置.
		/// </summary>
		public enum TYPE_FishLocus : int
		{
			/// <summary>
			/// 第一列.
			/// </summary>
			TYPE_1 = 1,
			/// <summary>
			/// 第二列.
			/// </summary>
			TYPE_2 = 2,
			/// <summary>
			/// 第三列
			/// </summary>
			TYPE_3 = 3,
			/// <summary>
			/// 第四列
			/// </summary>
			TYPE_4 = 4,
		}

		/// <summary>
		/// 鱼的种类
		/// </summary>
		public enum TYPE_MinerFishBreed : int
		{
			/// <summary>
			/// 普通鱼
			/// </summary>
			TYPE_CommonFish		=	1,
			/// <summary>
			/// 障碍物鱼
			/// </summary>
			TYPE_ObstacleFish	=	2,
		}


        private const string TAG = "BY_MinerFishBase ";
        /// <summary>
        /// Key passed to BY_GoldenMinerData.GetFishLocusByNum in SetFishData, so it must be
        /// assigned before that call; with no matching locus the start position falls back to a
        /// screen edge chosen by direction.
        /// </summary>
        public int locusNum = 0;
		/// <summary>
		/// 鱼的活动方向.
		/// </summary>
		public TYPE_Direction direction = TYPE_Direction.TYPE_Left;
		/// <summary>
		/// 鱼游动速度.
		/// </summary>
        private float swimSpeed = 1.0f;
        /// <summary>
        /// 鱼当前运动向量.
        /// </summary>
        private Vector3 v3_NextPos;
        /// <summary>
        /// 鱼当前位置下标.
        /// </summary>
        private byte index_Position = 0;
		/// <summary>
		/// 鱼运动路线的数组.
		/// </summary>
		public Vector3[] locusPosition;
		/// <summary>
		/// 游鱼游动层.
		/// </summary>
		public byte swimLayer;

        /// <summary>
        /// Selects the UpdateDelay branch; Freeze and Caught have no branch there, so fish in those
        /// states neither move nor refresh collision points.
        /// </summary>
        public TYPE_MinerFishStatus m_fishStatus = TYPE_MinerFishStatus.TYPE_Normal_STATUS;
		/// <summary>
		/// ObstacleFish never moves in UpdateDelay, goes straight to HandleCaughtFish when
		/// exploded, and is the case where MovePositionByHook consults a prop.
		/// </summary>
		public TYPE_MinerFishBreed fishBreed = TYPE_MinerFishBreed.TYPE_CommonFish;
		
		public float dragSpeedScale;
		public int score;
		public float markBodyScale;
        /// <summary>
        /// 碰撞宽.
        /// </summary>
		public int CollisionWidth;
        /// <summary>
        /// 碰撞高.
        /// </summary>
		public int CollisionHeight;
        /// <summary>
        /// 鱼的初始世界坐标.
        /// </summary>
		public Vector3 v3_InitPos;
        /// <summary>
        /// 2D坐标世界坐标.
        /// </summary>
		public Vector3 startPos_2D;
        
        #region 捕到时和死亡播放

		/// <summary>
		/// Target point the dying fish flies toward; HandDeathStatus derives moveSpeed from the
		/// distance to it.
		/// </summary>
		private Vector3			finalPosition			=	new Vector3(0.2f, 4f, 0);
		private float			scaleValue;
		private float			finalValue;
		/// <summary>
		/// Initial value is replaced in HandDeathStatus by one sixteenth of the distance to
		/// finalPosition, so the death flight takes about sixteen frames whatever the start point.
		/// </summary>
		private float			moveSpeed				=	1.001f;
		private float			stopTime				=	0.1f;
		private float			startTime2;
		private float			startTime3;
		/// <summary>
		/// Grows by 8 per death frame; UpdateDelay turns it into a z angle of 360 - rotateion,
		/// clamped at 240.
		/// </summary>
		private float			rotateion				=	8f;
        /// <summary>
        /// 死亡动画时间.
        /// </summary>
		private float dieTime = 0f;
        /// <summary>
        /// 星星动画播放时间.
        /// </summary>
		private float playStarTime = 0f;
        #endregion//捕到时和死亡播放
        
        #region 重载

        /// <summary>
        /// 设置鱼的数据.
        /// <param name="MinerFishData">鱼的数据类</param>
        /// </summary>
        public virtual bool SetFishData(MinerFishData fishData)
        {
            #region 初始化鱼的位置，层数，路线

            // Reset on every call so a reused instance starts normal and common; any other breed
            // has to be assigned after this runs.
            m_fishStatus = TYPE_MinerFishStatus.TYPE_Normal_STATUS;
            fishBreed = TYPE_MinerFishBreed.TYPE_CommonFish;

            m_iFishType = fishData.fishType;	//设置鱼的类型编号
            score = fishData.score;

            #endregion

            #region 通过没有的初始位置

            // A locus, when found, supplies layer, world start and 2D start together; the fallback
            // below sets only the 2D x and leaves y, v3_InitPos and swimLayer as they were.
            MinerFishLocus locus = BY_GoldenMinerData.GetFishLocusByNum(locusNum);
            if (locus != null)
            {		//如果配置中有此初始位置了，则用配置中的
                swimLayer = locus.layer;
                v3_InitPos = locus.v3_startPos;
                startPos_2D = locus.StartPos_2D;
            }
            else
            {		//如果配置中没有此值，则自己设置其实用位置。
                if (direction == TYPE_Direction.TYPE_Right)
                {
                    // Start x lies outside the 600 half-width by a border scaled to screen width;
                    // with w_Screen 2400 the factor is 2, giving x = 600 + 2 * borderDistance on
                    // the right and its negative on the left.
                    float startPosX = 600 + BY_GoldenMinerData.borderDistance * (GlobalVO.BY_GlobalData.w_Screen / 1200f);
                    startPos_2D = new Vector3(startPosX, startPos_2D.y, 0);
                }
                else
                {
                    float startPosX = -(600 + BY_GoldenMinerData.borderDistance * (GlobalVO.BY_GlobalData.w_Screen / 1200f));
                    startPos_2D = new Vector3(startPosX, startPos_2D.y, 0);
                }
            }
            BY_GameGlobalParam tempGlobalPara = GDUtil.globalParams as BY_GameGlobalParam;
            #endregion

            #region 设置鱼的各个属性

            m_key = GetKey();            //设置鱼模型key
            // Speed is scaled like positions, by CHANGE_SCALE and by screen width over 1200; for
            // example swimSpeed 2 on an 1800-wide screen becomes 3 * CHANGE_SCALE units per
            // second.
            swimSpeed = fishData.swimSpeed * BY_GoldenMinerData.CHANGE_SCALE * (GlobalVO.BY_GlobalData.w_Screen / 1200f);      //获得游速
            dragSpeedScale = fishData.dragSpeedScale;     //获得拖动时的速度
            markBodyScale = fishData.markBodyScale;       //得到身体标记

            // collisionSize needs at least two entries, width then height; FindLocusPoint uses
            // both as half-extents around startPos_2D.
            CollisionWidth = fishData.collisionSize[0];
            CollisionHeight = fishData.collisionSize[1];

            #endregion

            #region 得到鱼的模型并设置其相关属性

            // Loading the model by m_key requires GetKey to have run just above; a missing asset
            // makes the whole setup report false.
            UnityEngine.Object assetObj = AssetUtil.GetAsset((int)GlobalParam.ASSET_TYPES.FISH, m_key);
            if (assetObj == null)
            {
                UnityEngine.Debug.LogError("BY_MinerFishBase 资源中没有此模型，路径=" + this.m_key);
                return false;
            }

            //克隆模型
            GameObject fisheBodyInfo = GameObject.Instantiate(assetObj) as GameObject;
            if (fisheBodyInfo == null)
            {
                UnityEngine.Debug.LogError("BY_MinerFishBase 克隆模型失败，路径=" + this.m_key);
            }
            fisheBodyInfo.transform.position = v3_InitPos;
            // Every model starts at v3_InitPos turned 270 degrees about y; moveFish and
            // ResetPosition later overwrite the facing with LookAt.
            fisheBodyInfo.transform.localRotation = Quaternion.Euler(0f, 270f, 0f);
            fisheBodyInfo.transform.localScale = Vector3.one * fishData.bodyScale;
            fisheBodyInfo.SetActive( true );

            m_pFishBodyInfo = fisheBodyInfo;
            if (m_pFishBodyInfo == null)
            {
                UnityEngine.Debug.LogError("BY_MinerFishBase 获得鱼身体模型为null，鱼类型编号=" + m_iFishType + "，模型路径=" + m_key);
                return false;
            }
            #endregion

            #region 得到特效

            //冻结鱼特效设置
            Transform trans = null;
            // The freeze effect is hidden and stored in m_dicSpeStatus under FREEZE_FISH_STATUS so
            // the shared status code can toggle it later.
            trans = PokerUtil.TransforUtil.GetBone("eff_fish_bingdong", m_pFishBodyInfo.transform);
            if (trans != null)
            {
                trans.gameObject.SetActive(false);
				m_dicSpeStatus[BY_GameGlobalParam.FishSpeStatus.FREEZE_FISH_STATUS] = trans.gameObject;
				
            }
            //加速鱼特效
            trans = PokerUtil.TransforUtil.GetBone("eff_jiansu", m_pFishBodyInfo.transform);
            if (trans != null)
            {
                this.eff_jiansu = trans.gameObject;
                this.eff_jiansu.SetActive(false);
            }
            Transform trans_eff_special = m_pFishBodyInfo.transform.FindChild("eff_special");
            if (trans_eff_special != null)
            {
                trans_eff_special.gameObject.SetActive(false);
            }
            #endregion

            // Emptying the screen-space list makes the next ComputeCollisionPoint rebuild it from
            // the freshly collected bones instead of updating stale entries.
            m_lisCollisionPoint.Clear();
            m_lisCollsion3dPoint.Clear();
            
            #region 得到鱼的碰撞点

            Transform trans_Temp = null;
            // Bones are looked up as Point0, Point1 and so on, stopping at the first gap, so at
            // most ten points are kept and numbering must be contiguous; Point0, Point1, Point3
            // yields two points.
            for (int index = 0; index < 10; index++)
            {
                trans_Temp = PokerUtil.TransforUtil.GetBone("Point" + index, this.m_pFishBodyInfo.transform);
                if (trans_Temp == null)
                    break;

                m_lisCollsion3dPoint.Add(trans_Temp);
            }
#endregion

			InitShader();

            #region 初始化鱼的动画。

            InitAnim();

            #endregion
			
			return true;
		}

        #endregion


        /// <summary>
        /// Projects each collision bone through the gunsight's 3D camera and truncates to integer
        /// pixels; the first call after the list is emptied appends entries, later calls overwrite
        /// them in place by index.
        /// </summary>
        public override void ComputeCollisionPoint()
        {
            bool isFirst = m_lisCollisionPoint.Count == 0;
            Vector3 point = Vector3.zero;
            for (int i = 0; i < m_lisCollsion3dPoint.Count; ++i)
            {
                // Screen x and y come from WorldToScreenPoint; its depth component is dropped.
                point = BY_GunsightBase.GetInstance().Camera3D.WorldToScreenPoint(m_lisCollsion3dPoint[i].position);
				if( isFirst )
				{
					CollisionPoint temp = new CollisionPoint((int)point.x, (int)point.y );
					m_lisCollisionPoint.Add(temp);
				}
				else
				{
					// Updating in place relies on both lists having the same count, which holds
					// because SetFishData and both death handlers clear them together.
					m_lisCollisionPoint[i].x = (int)point.x;
					m_lisCollisionPoint[i].y = (int)point.y;
				}
            }
        }


        #region //鱼游动回调方法，游动时会不断调用此方法
		//鱼游动方法.
		void moveFish()
		{
			// Moves at swimSpeed per second toward v3_NextPos; a waypoint counts as reached once
			// the remaining distance is within one frame's step.
			float tempDistance		=	Vector3.Distance(m_pFishBodyInfo.transform.position, v3_NextPos);
			// With swimSpeed 3 and a 0.02 s frame the step is 0.06, so at 0.05 away the fish does
			// not move this frame but switches target, stopping up to one step short of each
			// waypoint.
			if(tempDistance > Time.deltaTime * swimSpeed)
			{
				Vector3 direction 	= 	v3_NextPos	-	m_pFishBodyInfo.transform.position;
				direction.Normalize();
				Vector3 tempV		=	direction* Time.deltaTime * swimSpeed;
				m_pFishBodyInfo.transform.position = m_pFishBodyInfo.transform.position + tempV;
			}
			else
			{
                // Past the last waypoint the index wraps to 0, so the route loops indefinitely.
                index_Position ++;
                if (index_Position < locusPosition.Length)
                {
                    v3_NextPos = locusPosition[index_Position]; 
                }
                else
                {
                    index_Position = 0;
                    v3_NextPos = locusPosition[index_Position];
                }
				// Facing changes only when the target changes; between waypoints the orientation
				// stays as set here.
				m_pFishBodyInfo.transform.LookAt(v3_NextPos);
			}
		}
		#endregion

		/// <summary>
		/// Sends the fish back toward the first route point; without it v3_NextPos keeps its
		/// previous value, which is the zero vector for a new instance. It dereferences the body
		/// whenever locusPosition is set, so it must not follow DestoryDelay.
		/// </summary>
		public void ResetPosition()
        {
            index_Position = 0;
            if (locusPosition != null)
            {
                v3_NextPos = locusPosition[index_Position];
                m_pFishBodyInfo.transform.LookAt(v3_NextPos);
            }
        }


        
	    #region 鱼速度延迟回调方法，每帧调用一次

		/// <summary>
		/// 更新时鱼速度延迟回调方法，每帧调用一次。
		/// </summary>
		public void UpdateDelay()
		{
			// Normal fish act only while the game state is GAME_READY or GAME_REDAYGO; in other
			// states they hold position and keep their last collision points.
			if(m_fishStatus == TYPE_MinerFishStatus.TYPE_Normal_STATUS)			//鱼的状态是普通状态的话
			{
                if ((UI_GoldenMiner.GameState.GAME_READY == UI_GoldenMiner.self.GetGameState()) || 
                    UI_GoldenMiner.self.GetGameState() == UI_GoldenMiner.GameState.GAME_REDAYGO)		//如果是渔场是正常的状态才运动
				{
					//更新鱼的碰撞点
					ComputeCollisionPoint();

					//鱼的移动。
					if(fishBreed != TYPE_MinerFishBreed.TYPE_ObstacleFish && locusPosition != null)
						moveFish();
				}
			}
			else if(m_fishStatus == TYPE_MinerFishStatus.TYPE_Death_STATUS)		//如果角本状态是鱼的死亡状态
			{
				// playStarTime is set by HandDeathStatus; the star animation fires once, 0.2 s
				// later, and zeroing it prevents repeats.
				if( playStarTime > 0f && (Time.time - playStarTime >= 0.2))
				{
					UI_GoldenMiner.self.PlayStarAni( this, new Vector3(20f, 288f, 0f) );
					playStarTime = 0f;
				}
				

                //鱼死亡时的缩放与移动动画。

                this.m_pFishBodyInfo.transform.localScale = Vector3.one * (m_pFishBodyInfo.transform.localScale.x - scaleValue);
                // Each frame the scale shrinks by scaleValue and the body steps moveSpeed toward
                // finalPosition; arrival after about 15 to 16 frames leaves the scale near half
                // its starting value.
                float tempVec =  Vector3.Distance(m_pFishBodyInfo.transform.position, finalPosition);
                // The final partial step is skipped: once within one step of the target the fish
                // counts as caught without snapping onto finalPosition.
                if (tempVec > moveSpeed)
                {
                    Vector3 v3_distance = finalPosition - m_pFishBodyInfo.transform.position;
                    v3_distance.Normalize();
                    Vector3 v3_direction = v3_distance * moveSpeed;
                    m_pFishBodyInfo.transform.position = m_pFishBodyInfo.transform.position + v3_direction;
                }
                else
                {
                    //捕到鱼
					UI_GoldenMiner.self.HandleCaughtFish(this, true);

                    // The cast requires a dying fish to be a BY_MinerCommonFish; excelNo and the
                    // fish type go to AppearFishRule after the catch is handled.
                    BY_MinerCommonFish m_fish = (BY_MinerCommonFish)this;
                    UI_GoldenMiner.self.fishManage.AppearFishRule(m_iFishType, m_fish.excelNo);

                    // Returning skips the rotation below, so the caught frame keeps the previous
                    // angle.
                    return;
                }
	                
				// Z angle 352, 344, 336 and so on per frame, held at 240 from the fifteenth frame
				// on.
				float tempQ = 360 - rotateion;
				if( tempQ <= 240 )
				{
					tempQ = 240;
				}

				this.m_pFishBodyInfo.transform.localRotation = Quaternion.Euler(this.m_pFishBodyInfo.transform.localRotation.x, 
					this.m_pFishBodyInfo.transform.localRotation.y, tempQ);
				rotateion += 8;
			}

			else if(m_fishStatus == TYPE_MinerFishStatus.TYPE_explodeDeath_STATUS)	//如果鱼是子弹炸死亡
			{
				// dieTime is the fade end set in HandExplodeDeath; the hand-over waits until that
				// moment has passed.
				if( Time.time - dieTime > 0f )
				{
					UI_GoldenMiner.self.HandleCaughtFish(this, false);
				}
			}
		}
		
		#endregion//鱼速度延迟回调方法，每帧调用一次

        #region 鱼个状态处理
        /// <summary>
        /// 处理鱼的状态为死亡时的状态。
        /// </summary>
        public void HandDeathStatus()
        {
            this.m_fishStatus = TYPE_MinerFishStatus.TYPE_Death_STATUS;

            // scaleValue is 0.4 of the current scale over 12, so twelve frames would reach 60
            // percent; from 1.2 it is 0.04 per frame.
            this.scaleValue = (m_pFishBodyInfo.transform.localScale.x - m_pFishBodyInfo.transform.localScale.x * 0.6f) / 12f;
            this.finalValue = this.m_pFishBodyInfo.transform.localScale.x * 0.4f;
            this.startTime2 = Time.time;
            // Dividing the remaining distance by 16 fixes the flight length in frames rather than
            // seconds, so it depends on frame rate.
            this.moveSpeed = Vector3.Distance(m_pFishBodyInfo.transform.position, finalPosition) / 16f;
			this.playStarTime = Time.time;
			// Both point lists are emptied so the dying fish exposes no collision points while it
			// animates.
			m_lisCollsion3dPoint.Clear();
			m_lisCollisionPoint.Clear();
        }
        /// <summary>
        /// 处理炸弹死亡。
        /// </summary>
        public void HandExplodeDeath()
        {
			// Obstacles skip the death animation and are handed over at once; other fish fade out
			// and are handed over later by UpdateDelay.
			if(fishBreed == TYPE_MinerFishBreed.TYPE_ObstacleFish)	//如果是障碍物转入
			{
				UI_GoldenMiner.self.HandleCaughtFish(this, false);
			}
			else
			{
				UI_GoldenMiner.self.HandleExplodeDeath();
				m_fishStatus = TYPE_MinerFishStatus.TYPE_explodeDeath_STATUS;
	            m_iCurDeadTime = 0;
	            #region 播放死亡并设置相关的条件

	            BY_MinerFishManage.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[1]);	
				// Fade period is twice the length of action 1; for a 0.8 s clip it is 1.6 s, and
				// type 29 gets half, 0.8 s.
				float animTime = BY_MinerFishManage.m_animManage.GetAnimTime(this, BY_FishAnimManage.actNameArr_FishAniAct[1]) * 2f;
	            FishFadeOut fadeOut = m_pFishBodyInfo.AddComponent<FishFadeOut>();
	            fadeOut.render = this.m_fishRender;
	            fadeOut.sharedMat_Init = m_orginMaterial;
				if(m_iFishType == 29)			//如果是鲨鱼的话，则不需要那个空白时间
				{
					fadeOut.period = animTime / 2f;
				}
				else
				{
					fadeOut.period = animTime;
				}
				// UpdateDelay compares Time.time against this to hand the fish over once the fade
				// has ended.
				this.dieTime = Time.time + fadeOut.period;
	            #endregion

				m_lisCollsion3dPoint.Clear();
				m_lisCollisionPoint.Clear();
			}
        }
        /// <summary>
        /// 处理鱼从冻结状态到正常状态
        /// </summary>
        public override void HandleRemoveFreezeStatus()
        {
            // Caught, dying or blown-up fish keep their status.
            if (this.m_fishStatus == TYPE_MinerFishStatus.TYPE_Caught_STATUS ||
                this.m_fishStatus == TYPE_MinerFishStatus.TYPE_Death_STATUS ||
                this.m_fishStatus == TYPE_MinerFishStatus.TYPE_explodeDeath_STATUS)
            {
                return;
            }

            // Back in Normal, UpdateDelay resumes movement and collision updates, and action 0
            // restarts.
            this.m_fishStatus = TYPE_MinerFishStatus.TYPE_Normal_STATUS;
            BY_MinerFishManage.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[0]);
        }
        /// <summary>
        /// 处理鱼从正常状态到冻结状态
        /// </summary>
        public override void HandleAddFreezeStatus()
        {
            if (this.m_fishStatus == TYPE_MinerFishStatus.TYPE_Caught_STATUS ||
                this.m_fishStatus == TYPE_MinerFishStatus.TYPE_Death_STATUS ||
                this.m_fishStatus == TYPE_MinerFishStatus.TYPE_explodeDeath_STATUS)
            {
                return;
            }

            // Stopping the animation and leaving Normal freeze the fish entirely, since
            // UpdateDelay has no Freeze branch.
            BY_MinerFishManage.m_animManage.Stop(this, false);
            this.m_fishStatus = TYPE_MinerFishStatus.TYPE_Freeze_STATUS;
        }
        /// <summary>
        /// 处理鱼的状态为已经捕获。.
        /// </summary>
        public virtual void HandleCaughtStatus()
        {
            this.m_fishStatus = TYPE_MinerFishStatus.TYPE_Caught_STATUS;
        }

		/// <summary>
		/// 删除鱼的模型。
		/// </summary>
		public virtual void DestoryDelay()
        {
			// After this the body is null, so UpdateDelay and ResetPosition must not run on this
			// instance again.
			GameObject.Destroy(m_pFishBodyInfo);
			m_pFishBodyInfo = null;
			
			// Also drops the animation registration made in InitAnim, so no callback reaches a
			// fish without a body.
			BY_MinerFishManage.m_animManage.Clear(this);
        }
        #endregion//鱼个状态处理

		/// <summary>
		/// 捕鱼场动画播放完成的回调.
		/// </summary>
		/// <param name="actName">Act name.</param>
		public override void OnPlayedCallBackFishAni(string actName)
		{
		}

		/// <summary>
		/// 初始化鱼的动画相关资源.
		/// </summary>
		protected override void InitAnim()
		{
			if(m_pAnimation == null)
			{
				// The animation sits on a child named by the fish type number, for example child
				// "12" for type 12; it is looked up only while m_pAnimation is still unset.
				m_pAnimation = m_pFishBodyInfo.transform.FindChild(m_iFishType + "").GetComponent<Animation>();		//得到鱼的节点下的动画组件
			}

			// Registration comes first so Play and ChangeSpeed act on a fish the manager knows
			// about.
			BY_MinerFishManage.m_animManage.Register(this, OnPlayedCallBackFishAni );		//注册动画播放完一次后的回调
			BY_MinerFishManage.m_animManage.ChangeSpeed(this, BY_FishAnimManage.speed_FishAni);		//设置此鱼的速度
			BY_MinerFishManage.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[0]);			//播放
		}
		//查看此鱼能否被钩子拖动.
        public bool MovePositionByHook()
        {

            // Common fish can always be dragged; for any other breed the instance must be a
            // BY_MinerObstacleFish or the cast below throws.
            if (this.fishBreed == TYPE_MinerFishBreed.TYPE_CommonFish)
            {
                return true;
            }
            BY_MinerObstacleFish obstacleFish = (BY_MinerObstacleFish)this;
            BY_MinerPropGoods propGoods = obstacleFish.propGoods;
            if (propGoods != null)
            {
                if (propGoods.m_UseType == BY_MinerPropGoods.PropUseType.USETYPE_MEETUSE)
                {
                    // Only a meet-use prop whose effect object exists and whose effect type is
                    // torpedo blocks dragging; every other obstacle returns true.
                    if (propGoods.m_GoodsEffect != null && propGoods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_TORPEDO)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

		/// <summary>
		/// 查找此鱼能的位置点.
		/// </summary>
		/// <returns>The locus point.</returns>
		/// <param name="obstacleFishArr">Obstacle fish arr.</param>
		public virtual Vector3[] FindLocusPoint(BY_MinerObstacleFish[] obstacleFishArr)
		{
			float[]	pos1	=	null;
			float[] pos2	=	null;
            //查找自设置宽度2倍的活动范围
			
			float startPos_Y	=	this.startPos_2D.y;
			float startPos_X	=	this.startPos_2D.x;
			// CollisionHeight is used as a half-height around the 2D start y, and CollisionWidth
			// likewise as a half-width.
			float maxLocLimitH	=	startPos_Y + this.CollisionHeight;	//此鱼最上坐标
			float minLocLimitH	=	startPos_Y - this.CollisionHeight;	//此鱼最下坐标

			if(obstacleFishArr != null)
			{
				for( int i=0; i<obstacleFishArr.Length; i++)
				{
					BY_MinerObstacleFish obstacleFish = obstacleFishArr[i];
					if(obstacleFish == null)
						continue;

					// Four tests catch inclusive vertical overlap: either edge of this fish inside
					// the obstacle band, or this band spanning the obstacle top or bottom.
					Vector3 temp_StartPos	=	obstacleFish.startPos_2D;

					//根据鱼的最上与最下的y坐标判断y轴上是否有交叉的区域
						//鱼上方和下方都在障碍物范围内。//鱼的上方在障碍物范围内//的鱼上方在障碍物范围内//鱼下方在障碍物范围内
					if( (maxLocLimitH >= temp_StartPos.y - obstacleFish.CollisionHeight && maxLocLimitH <= temp_StartPos.y + obstacleFish.CollisionHeight)  ||
						(minLocLimitH >= temp_StartPos.y - obstacleFish.CollisionHeight && minLocLimitH <= temp_StartPos.y + obstacleFish.CollisionHeight) || 
						(maxLocLimitH >= temp_StartPos.y + obstacleFish.CollisionHeight && minLocLimitH <= temp_StartPos.y + obstacleFish.CollisionHeight) ||
						(maxLocLimitH >= temp_StartPos.y - obstacleFish.CollisionHeight && minLocLimitH <= temp_StartPos.y - obstacleFish.CollisionHeight) )
					{
						//比较其中点坐标大小，判断其在左边还是右边
						if(startPos_X >= temp_StartPos.x)		//如果我其中点大或等于比较障碍物的鱼坐标x		--右边
						{
							//获得坐边的边缘坐标。
							float tDistance	=	temp_StartPos.x + obstacleFish.CollisionWidth + BY_GoldenMinerData.obstacleDistance + this.CollisionWidth;
							if(pos1 == null)
							{
								// Among obstacles at or left of this fish, pos1 keeps the largest
								// x. Example: own x 0 and width 30, obstacle x -200 and width 40,
								// obstacleDistance 10 gives -200 + 40 + 10 + 30 = -120.
								pos1	=	new float[]{ tDistance, startPos_2D.y, 0f };
							}
							else if(pos1[0] < tDistance)				//比较离自己最近的值。
							{
								pos1	=	new float[]{ tDistance, startPos_2D.y, 0f };;
							}
						}
						else		//其中点坐标小于比较障碍物的中点坐标x     //左边
						{
							//获得右边的边缘坐标.
							float tDistance	=	temp_StartPos.x - obstacleFish.CollisionWidth - BY_GoldenMinerData.obstacleDistance - this.CollisionWidth;
							if(pos2 == null)
							{
								// Obstacles to the right set pos2, keeping the smallest x:
								// obstacle left edge minus the gap and this fish's half-width.
								pos2	=	new float[]{ tDistance, startPos_2D.y, 0f };
							}
							else if(pos2[0] > tDistance)				//比较离自己最近的值。
							{
								pos2	=	new float[]{ tDistance, startPos_2D.y, 0f };;
							}
						}
					}
				}
			}
			//设置没有的值.
			if(pos2 == null)
			{
				// With no obstacle on that side the bound is the same off-screen x that
				// SetFishData uses as a fallback start.
				float startPosX		=	600 + BY_GoldenMinerData.borderDistance * (GlobalVO.BY_GlobalData.w_Screen / 1200f);
				pos2				=	new float[]{startPosX, startPos_2D.y, 0f};
			}
			if(pos1 == null)
			{
				float startPosX		=	-(600 + BY_GoldenMinerData.borderDistance * (GlobalVO.BY_GlobalData.w_Screen / 1200f));
				pos1					=	new float[]{startPosX, startPos_2D.y, 0f};
			}

			Vector3 daf = new Vector3( pos1[0], pos1[1], 0 );
			Vector3 paf = new Vector3( pos2[0], pos2[1], 0 );
			// Both ends keep this fish's own 2D y, so the range is horizontal; left-moving fish
			// get the left bound first, right-moving fish the right bound first.
			if(this.direction == TYPE_Direction.TYPE_Left)	//鱼往左游动
			{
				return new Vector3[]{daf * BY_GoldenMinerData.CHANGE_SCALE, paf * BY_GoldenMinerData.CHANGE_SCALE};
			}
			return new Vector3[]{paf * BY_GoldenMinerData.CHANGE_SCALE, daf * BY_GoldenMinerData.CHANGE_SCALE};
		}
    }
}
