/*
 * Manages the fish, obstacles and props of one Golden Miner level, all kept in the single list
 * lisFishs with their views parented under Obj_FishNode. InitFishData clears the list and fills it
 * from the level's map data. AppearFishRule and AddFish add fish one at a time while the level
 * runs. RemoveFish, AddFishMineEffect and AddSonarEffect take fish out, found by m_iMainID values
 * handed out from the static fishIndex counter. The constructor must run before Init, because Init
 * adds the animation component to the node that the constructor creates, and CleanAllData ends the
 * manager's use by dropping both the node and the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;

//金矿工的鱼类管理对象，管理金矿工游戏里面的鱼群、障碍和道具物品，以及添加和删除鱼/障碍/道具的表现逻辑处理。
namespace Happy_BuYu.Miner{
    public class BY_MinerFishManage{


    private const string TAG = "BY_MinerFishManage ";
    /// <summary>
    /// The constructor assigns self, so GetInstance returns the most recently created manager.
    /// </summary>
    private static BY_MinerFishManage self = null;
	/// <summary>
	/// Static, so every manager instance shares the one animation component that the latest Init
	/// call attached.
	/// </summary>
	public static BY_FishAnimManage m_animManage;//鱼的动画管理

	public GameObject Obj_FishNode;//鱼所显示的父节点

    public List<BY_MinerFishBase> lisFishs = new List<BY_MinerFishBase>();//本关里面的鱼对象列表，里面存储金矿工鱼对象


    /// <summary>
    /// Static and only ever incremented, so m_iMainID values stay unique across levels and across
    /// manager instances; RemoveFish and the explosion code depend on that uniqueness to find fish
    /// by id.
    /// </summary>
    public static int fishIndex;//鱼对象id的计数累加器

    public BY_MinerFishManage()
    {
        // Each construction replaces the instance that GetInstance returns.
        self = this;
		//鱼的显示父节点
        if (Obj_FishNode == null)
        {
			// A field of a new object is still null here, so each manager creates its own new
			// scene GameObject to parent fish views.
			Obj_FishNode = new GameObject("Obj_FishNode");
        }
    }


	//获取单例对象
    public static BY_MinerFishManage GetInstance()
    {
		return BY_MinerFishManage.self;
    }

    //初始化金矿工鱼管理对象方法
	public void Init()
    {
        //添加金矿工动画管理对象，用于控制鱼类的动画表现；
		m_animManage = Obj_FishNode.AddComponent<BY_FishAnimManage>();//添加金矿工动画管理对象
		// Needs the node from the constructor; calling Init twice adds a second component and
		// repoints the static m_animManage to it.
		m_animManage.Init();//初始化金矿工动画管理对象
    }


    //摧毁金矿工的所有鱼对象，逐个鱼对象销毁，将容器鱼对象列表清空
	public void DestroyMinerFish()
    {
        // The i++ and i-- cancel each other, so the index stays at 0 and each pass hands the
        // current head to RemoveFish, which removes it from lisFishs; the loop ends once the list
        // is empty.
        for (int i = 0; i < lisFishs.Count; i++, i--)
        {
			RemoveFish(lisFishs[i]);//销毁鱼对象
        }

        // Runs after the loop has emptied the list, as a final reset.
        lisFishs.Clear();//将本人的鱼对象列表清空

    }

    //初始化金矿工的鱼类数据。1）先摧毁掉之前添加在当前关的金矿工鱼和障碍；2）遍历本关地图数据里面的障碍，逐个添加障碍到鱼容器列表里面和视图场景里面；3）遍历本关地图数据里面的鱼，逐个添加鱼到鱼容器列表里面和视图场景里面；
    public void InitFishData(BY_MinerLevelBase minerLevel)//minerLevel=本关地图数据，可以用来拿到障碍和鱼的数据
    {
        // With no level data nothing is cleared or built, and the fish from the previous level
        // stay in place.
        if (minerLevel == null)
        {
            return;
        }

        // Clearing first keeps fish from the previous level out of the new one; fishIndex is not
        // reset, so new ids continue from the old count.
        DestroyMinerFish();//摧毁掉之前添加在当前关的金矿工鱼和障碍

        // Collects only this call's obstacles so the fish tracks below can avoid them; it stays
        // null when the level has no obstacles.
        BY_MinerObstacleFish[] obstacleFishArr = null;//临时的障碍鱼容器对象数组定义

        int[] obstacleAreaArr = null;//临时的障碍编号数组容器定义
        for (int i = 0; i < minerLevel.obstacleAreaArr.Length; i++)//遍历本关地图数据里面障碍物编号的大数组
        {
            obstacleAreaArr = minerLevel.obstacleAreaArr[i];//拿到里面的障碍物编号小数组
            // obstacleAreaCountArr[i] sets how many obstacles to draw from area i, and
            // obstacleAreaArr[i] lists the obstacle numbers they are drawn from.
            for (int j = 0; j < minerLevel.obstacleAreaCountArr[i]; j++)//遍历本关地图数据里面的障碍物数量大数组
            {

                // Random.Range with int bounds excludes the upper bound, so rand is always a valid
                // index into the current, shrinking array.
                int rand = UnityEngine.Random.Range(0, obstacleAreaArr.Length);//在小数组随机中拿到下标
                MinerObstacleData MinerItemData = BY_GoldenMinerData.GetObstacleDataByNum(obstacleAreaArr[rand]);//根据障碍编号查找障碍数据

                BY_MinerObstacleFish obstacleFish = new BY_MinerObstacleFish();//创建新的障碍鱼对象
                if (!obstacleFish.SetObstacleFishData(MinerItemData))//根据障碍片段数据创建新的障碍鱼对象
                {
                    GameObject.Destroy(obstacleFish.m_pFishBodyInfo);//摧毁假障碍鱼
                    // A failed model load ends the whole build, so the obstacles already placed
                    // remain and no fish are added.
                    return;
                }

				//对障碍鱼对象属性进行赋值处理
				fishIndex++;//鱼对象计数累加
				obstacleFish.m_iMainID = fishIndex;//鱼对象编号赋值
                // The local array is replaced by the result without the drawn entry, so an area
                // never yields the same obstacle number twice; for example {3,7,9} with 2 draws
                // gives two distinct numbers.
                obstacleAreaArr = Sdk.Tools.removeOneFromIntArr(obstacleAreaArr, rand);//从小数组里面移除掉刚拿到的障碍编号
                obstacleFishArr = Sdk.ext<BY_MinerObstacleFish>.AddOrMake(obstacleFishArr,obstacleFish);//把障碍鱼对象放到一起，组建障碍鱼容器obstacleFishArr
                obstacleFish.m_pFishBodyInfo.transform.parent = Obj_FishNode.transform;//把障碍鱼视图对象挂载到本人节点下面显示
				// The view takes the obstacle data's start position, which SetObstacleFishData
				// also applied before the parent was set.
				obstacleFish.m_pFishBodyInfo.transform.position = MinerItemData.v3_startPos;//把障碍鱼视图位置设置下
                lisFishs.Add(obstacleFish);//把障碍鱼对象添加到本人鱼列表中，挂载进去，方便管理

            }
        }


        int[] locusNumArr = null;//临时的轨迹编号数组
        byte[] directionArr = null;//临时的鱼游动方向数组


        for (int i = 0; i < minerLevel.levelFishArr.Length; i++)//遍历本关地图数据中鱼的大数组
        {

            // Each levelFishArr row is [fish number, count]; all fish of one row share the same
            // MinerFishData.
            MinerFishData mfd = BY_GoldenMinerData.GetFishBaseDataByNum(minerLevel.levelFishArr[i][0]);//拿到鱼的小数组里，第一个数值=鱼编号
            locusNumArr = minerLevel.fishTrackNumArr[i];//拿到轨迹的小数组
            directionArr = minerLevel.fishDirection[i];//拿到鱼游动方向的小数组


            // The count in column 1 says how many fish of this row to create, and each takes one
            // track from the row's track list.
            for (int j = 0; j < minerLevel.levelFishArr[i][1]; j++)//遍历鱼的小数组里面存储的鱼数量
            {

				BY_MinerCommonFish minerCommonFish = new BY_MinerCommonFish();//创建新的普通鱼对象
                // A single rand indexes both the track and the direction arrays, so entry n of
                // each belongs to the same track.
                int rand = UnityEngine.Random.Range(0, locusNumArr.Length);
				fishIndex++;//鱼对象计数累加
				minerCommonFish.m_iMainID = fishIndex;
                minerCommonFish.locusNum = locusNumArr[rand];
                minerCommonFish.direction = (BY_MinerFishBase.TYPE_Direction)directionArr[rand];
                // Both arrays shrink by the same index, so they stay paired and no two fish of
                // this row get the same track.
                locusNumArr = Sdk.Tools.removeOneFromIntArr(locusNumArr, rand);
                directionArr = Sdk.ext<byte>.RemoveFromArrByIndex(directionArr, rand);

                if (!minerCommonFish.SetFishData(mfd))//根据鱼的片段数据创建新的普通鱼对象
                {
                    GameObject.Destroy(minerCommonFish.m_pFishBodyInfo);//摧毁假鱼
                    // As with obstacles, a failed load stops the build and leaves the fish added
                    // so far in the list.
                    return;
                }

				// Uses the obstacle array collected above, which may be null, so the fish's path
				// is worked out against this level's obstacles.
				minerCommonFish.locusPosition = minerCommonFish.FindLocusPoint(obstacleFishArr);

				minerCommonFish.ResetPosition();

                minerCommonFish.m_pFishBodyInfo.transform.parent = Obj_FishNode.transform;//把创建的鱼视图得挂载起来
                lisFishs.Add(minerCommonFish);//把创建的鱼对象得挂载起来
            }
        }
    }


    /// <summary>
    /// Forwards the per-fish UpdateDelay to every entry, obstacles included, in list order.
    /// </summary>
    public void UpdateDelay()
    {
        for(int i = 0; i < lisFishs.Count; i++)
        {
			lisFishs[i].UpdateDelay();
        }
    }


    //通过fishType返回指定鱼类的数量。
    public int GetFishCountByType(int fishType)
    {

        // Counts entries whose m_iFishType equals fishType; the swim-layer array built alongside
        // it does not change the returned count.
        int fishCount = 0;//定义指定类型鱼类数量

        //记录场景中已经出现的阵型数组
        byte[] appearSwimLayerArr = null;

        for (int i = 0; i < lisFishs.Count; i++)//遍历本地鱼对象列表长度
        {
            if (!Sdk.Tools.intArrContain(appearSwimLayerArr, lisFishs[i].swimLayer))//将本地鱼对象列表里面的swimLayer转换，放到新数组里
            {
                appearSwimLayerArr = Sdk.Tools.addToByteArr(appearSwimLayerArr, lisFishs[i].swimLayer);//将本地鱼对象列表里面的swimLayer转换，放到新数组里
            }

            if (fishType == lisFishs[i].m_iFishType)//传入的鱼类编号==本地鱼对象的编号，指定类型的鱼就+1
            {
                fishCount++;
            }
        }
        return fishCount;
    }

     

    //通过fishBreed返回本地鱼类数据里面的障碍
    public BY_MinerObstacleFish[] GetFishCountByBreed(BY_MinerFishBase.TYPE_MinerFishBreed fishBreed)
	{
		// Returns null, not an empty array, when nothing matches; AddFish calls this with
		// TYPE_ObstacleFish and passes the result on to FindLocusPoint.
		BY_MinerObstacleFish[] returnArr = null;
		
		for(int i = 0; i < lisFishs.Count; i++)
		{
			if(fishBreed == lisFishs[i].fishBreed)
			{
				// Every match is cast to BY_MinerObstacleFish, so the result is only meaningful
				// for the obstacle breed.
				returnArr = Sdk.ext<BY_MinerObstacleFish>.AddOrMake(returnArr,(BY_MinerObstacleFish)lisFishs[i]);
			}
		}
		return returnArr;
	}
    

    //刷鱼处理(金矿工)
    public void AppearFishRule(int fishType, int excelNo)//传入的fishType=需要额外加刷的玩家配置，excelNo=玩家配置额外加刷的鱼编号
    {
        if (fishType < 0 || excelNo < 0)//异常判断
        {
            return;
        }
        // Once the game is won no more fish are added.
        if (UI_GoldenMiner.self.GetGameState() == UI_GoldenMiner.GameState.GAME_VICTORY)//游戏结束判断
        {
            return;
        }

        // Extra fish are only added on levels whose fillFish flag is 1.
        if (UI_MinerMap.self.levelManage.curLevel != null && UI_MinerMap.self.levelManage.curLevel.fillFish == 1)//判断该关的补鱼状态
        {

            int fishCount = 0;//定义指定类型鱼类数量

            //记录场景中已经出现的阵型数组
            byte[] appearSwimLayerArr = null;

            // Walks the list of UI_GoldenMiner.self.fishManage, which may be a different object
            // from this one, to count fish of fishType and to note which swim layers are already
            // in use.
            for (int i = 0; i < UI_GoldenMiner.self.fishManage.lisFishs.Count; i++)//遍历本地鱼对象列表长度
            {
                if (!Sdk.Tools.intArrContain(appearSwimLayerArr, UI_GoldenMiner.self.fishManage.lisFishs[i].swimLayer))//将本地鱼对象列表里面的swimLayer转换，放到新数组里
                {
                    appearSwimLayerArr = Sdk.Tools.addToByteArr(appearSwimLayerArr, UI_GoldenMiner.self.fishManage.lisFishs[i].swimLayer);//将本地鱼对象列表里面的swimLayer转换，放到新数组里
                }

                if (fishType == UI_GoldenMiner.self.fishManage.lisFishs[i].m_iFishType)//传入的鱼类编号==本地鱼对象的编号，指定类型的鱼就+1
                {
                    fishCount++;
                }
            }


            //计算出出现的阵型在阵型数组的子下标
            byte[] appearSwimChildLayerArr = null;//临时存储能够刷普通鱼的阵型容器对象定义

            // Candidate layers are 3 through 19, minus those in use; for example, with layers 3
            // and 5 taken, the candidates are 4 and 6 to 19, which is 16 layers.
            for (int i = 3; i < 20; i++)
            {
                bool continued = true;
                if (appearSwimLayerArr != null)//已经出生的鱼的阵型数组不为空
                {
                    for (int j = 0; j < appearSwimLayerArr.Length; j++)
                    {
                        if (appearSwimLayerArr[j] == i)//已经在数组里了
                        {
                            continued = false;
                            break;
                        }
                    }
                }
                if (continued)
                {
                    appearSwimChildLayerArr = Sdk.Tools.addToByteArr(appearSwimChildLayerArr, (byte)i);//把能够刷普通鱼的阵型加入新的容器里
                }
            }

            if (appearSwimChildLayerArr == null)
            {

                // Every layer from 3 to 19 is in use, so no fish is added.
                return;//表示没有可用的阵型
            }
            int index2 = UnityEngine.Random.Range(0, appearSwimChildLayerArr.Length);//从容器appearSwimChildLayerArr里面随机拿到一个编号（3-19的一个阵型编号而已）

            //获取小阵型轨迹的起始点坐标
            Vector3 childSwimLayerPosition = BY_GoldenMinerData.GetLocusPosition(appearSwimChildLayerArr[index2]);//获取小阵型轨迹的起始点坐标

            bool isFindFish = false;//声明定义用于指定的鱼类标记


            if (UI_GoldenMiner.self.IsTargetFish(fishType))//主线鱼类玩法添加
            {
                // A target fish is only added while the current count is below the level's
                // upperValue; for example, with upperValue 5 and 5 present, the code falls through
                // to the non-target branch.
                if (UI_MinerMap.self.levelManage.curLevel.upperValue > fishCount)//现有指定鱼类数量小于上限数值
                {
                    isFindFish = true;//表示外层找到了鱼
                    AddFish(excelNo, childSwimLayerPosition, appearSwimChildLayerArr[index2]);//添加鱼excelNo为鱼编号！！！
                }
            }

            if (!isFindFish)
            {

                // The fallback copies the excelNo of the first common fish in the list that is not
                // a target; if no such fish exists, nothing is added.
                for (int i = 0; i < lisFishs.Count; i++)
                {
                    if (lisFishs[i].fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_CommonFish && !UI_GoldenMiner.self.IsTargetFish(lisFishs[i].m_iFishType))//从鱼的列表里面拿到一个非目标类的鱼，直接用它的编号去刷
                    {
                        BY_MinerCommonFish minerCommonFish = (BY_MinerCommonFish)lisFishs[i];
                        AddFish(minerCommonFish.excelNo, childSwimLayerPosition, appearSwimChildLayerArr[index2]);
                        break;
                    }
                }

            }
        }
    }


	//固定某种编号的鱼在指定地点、根据指定的游动方向显示(金矿工)。
    public void AddFish(int excelNo, Vector3 v3_Position, byte swimLayer)//表示添加固定编号的鱼，游动位置，游动阵型去查表分裂出轨迹即可固定编号的鱼；注意每条新添加鱼的编号new id号处理，以及跟随最新编号的id号处理。
    {
        // Builds one common fish from table number excelNo at the given start point and swim
        // layer, routed around the level's current obstacles.
        MinerFishData mfd = BY_GoldenMinerData.GetFishBaseDataByNum(excelNo);
        BY_MinerCommonFish minerFish = new BY_MinerCommonFish();
		// The id is taken before the data is checked, so a failed load leaves a gap in the id
		// sequence.
		fishIndex++;//鱼对象计数累加
		minerFish.m_iMainID = fishIndex;
        // The int overload of Random.Range excludes its maximum, so the direction value is 1 or 2.
        minerFish.direction = (BY_MinerFishBase.TYPE_Direction)UnityEngine.Random.Range(1, 3);
        minerFish.startPos_2D = v3_Position;
        
        if (!minerFish.SetFishData(mfd))//设置鱼的表现信息
        {
            GameObject.Destroy(minerFish.m_pFishBodyInfo);//摧毁假鱼
            return;
        }
        // Set only after SetFishData succeeds, so a fish in the list always carries the layer that
        // AppearFishRule picked and later calls will count as in use.
        minerFish.swimLayer = swimLayer;

		BY_MinerObstacleFish[] obstacleFishArr = GetFishCountByBreed (BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_ObstacleFish);
		minerFish.locusPosition = minerFish.FindLocusPoint(obstacleFishArr);
		minerFish.ResetPosition();
		
		// Puts the view on the first track point after ResetPosition, so the fish appears where
		// its path begins.
		minerFish.m_pFishBodyInfo.transform.position = minerFish.locusPosition[0];

        minerFish.m_pFishBodyInfo.transform.parent = Obj_FishNode.transform;//挂载待显示鱼对象
        lisFishs.Add(minerFish);//缓存鱼数据
    }

	//从鱼容器fishManage.lisFish里面摧毁掉某一条鱼
    public void RemoveFish(BY_MinerFishBase fishBase)
    {
		// A null argument is ignored; otherwise every entry with the same m_iMainID is destroyed
		// and removed.
		if(fishBase!=null){

			for(int i = 0 ; i <lisFishs.Count; i++){

				if(fishBase.m_iMainID==lisFishs[i].m_iMainID){
					lisFishs[i].DestoryDelay();//销毁的参数用类似GameObject.Destroy()方法延迟销毁
					// The index is not moved back after RemoveAt, so the entry that shifts into
					// slot i is not checked in this pass.
					lisFishs.RemoveAt(i);
				}
			}
		}
    }


    //一颗普通鱼炸弹引爆自周边鱼类的处理
    public void AddFishMineEffect(BY_MinerFishBase minerFish,float radius) {

        // A fish without a body has no screen position, so there is no blast to resolve.
        if (minerFish == null || minerFish.m_pFishBodyInfo == null)
        {
            return;
        }
        //坐标换算 然后判断在不在范围内
        Vector3 objPos = BY_GunsightBase.GetInstance().Camera3D.WorldToScreenPoint(minerFish.m_pFishBodyInfo.transform.position);

        CollisionPoint centerPoint = new CollisionPoint();//爆炸中心点
        centerPoint.x = (int)objPos.x;
        centerPoint.y = (int)objPos.y;

        // The int cast happens before the multiply, and integer division follows, so the radius
        // scales to a 1200-pixel-wide reference; for example, radius 300.7 becomes 300, and 300 *
        // 1920 / 1200 = 480 pixels on a 1920-wide screen.
        int radius2 = (int)(radius) * BY_GlobalData.w_Screen / 1200;
        List<BY_FishBase> explodeFishList = new List<BY_FishBase>();//待处理的鱼对象容器
        List<BY_FishBase> listItemFish = new List<BY_FishBase>();//范围内的鱼炸弹道具容器


        for (int i = 0; i < lisFishs.Count; i++)
        {
			// Common fish inside the circle are queued for death; the bomb itself is not excluded
			// on this branch.
			if ((lisFishs[i].fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_CommonFish && BY_FishCollision.PtInCircle(lisFishs[i].GetCollision(),centerPoint,radius2)))//TYPE_MinerFishBreed.TYPE_CommonFish与下面的TYPE_MinerFishBreed.TYPE_ObstacleFish，用于区分鱼
            {
                explodeFishList.Add(lisFishs[i]);
            }
            else if ((lisFishs[i].fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_ObstacleFish && lisFishs[i].m_iMainID != minerFish.m_iMainID && BY_FishCollision.PtInCircle(lisFishs[i].GetCollision(), centerPoint, radius2)))//处理的对象=障碍/道具
            {
                BY_MinerObstacleFish obstacleFish = (BY_MinerObstacleFish)lisFishs[i];//鱼对象强制类型转换为障碍鱼对象
                bool isItemFish = false;

                BY_MinerPropGoods entity = obstacleFish.propGoods;//拿到障碍对象里面的道具分支内容的对象
                // Only a meet-use prop with effect data and the torpedo effect counts as a chained
                // bomb; it is queued for its own blast instead of dying here.
                if (entity!= null && entity.m_UseType == BY_MinerPropGoods.PropUseType.USETYPE_MEETUSE && entity.m_GoodsEffect != null && entity.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_TORPEDO)//处理鱼炸弹的合集，如果是鱼炸弹的话
                {
                    isItemFish = true;
                    GameObject model = obstacleFish.m_pFishBodyInfo.transform.FindChild("eff_dead_933").gameObject;//鱼炸弹的死亡特效
                    GameObject go = Sdk.Tools.Instantiate(model, obstacleFish.m_pFishBodyInfo.transform.parent, obstacleFish.m_pFishBodyInfo.transform.position, obstacleFish.m_pFishBodyInfo.transform.localScale);
                    go.SetActive(true);
                    
                    listItemFish.Add(lisFishs[i]);
                    Delay de = go.AddComponent<Delay>();
                    // The effect's delay grows with queue position; for example, the third chained
                    // bomb waits 0.6 s, and its copy is destroyed at 1.6 s.
                    de.delayTime = listItemFish.Count*0.2f;
                    GameObject.Destroy(go, 1+listItemFish.Count*0.2f);
                }

                if (!isItemFish)
                {
                    explodeFishList.Add(lisFishs[i]);
                }
            }
        }


        // The triggering bomb is caught before the victims die, with false passed as the second
        // argument.
        UI_GoldenMiner.self.HandleCaughtFish(minerFish,false);//炸死鱼炸弹

        if (explodeFishList != null)
        {
            for (int k = 0; k < explodeFishList.Count; k++)
            {
                for (int j = 0; j < lisFishs.Count; j++)
                {
                    // Victims are looked up again by id in the live list, so a fish removed in the
                    // meantime is skipped instead of dying twice.
                    if (explodeFishList[k].m_iMainID == lisFishs[j].m_iMainID)
                    {
                        lisFishs[j].HandExplodeDeath();//让爆炸范围内的鱼逐个死亡
                        break;
                    }
                }
            }
        }
        explodeFishList.Clear();
        explodeFishList = null;
        //连锁引爆范围内的鱼炸弹
        while (listItemFish != null && listItemFish.Count > 0) {
            AddFishMineEffect((BY_MinerFishBase)listItemFish[0], radius);
            listItemFish = RemoveFishByList(listItemFish, listItemFish[0].m_iMainID);
        
        }


	}


    //移除掉场景里面的鱼类对象
	public List<BY_FishBase> RemoveFishByList(List<BY_FishBase> listFishs, int fishMainId){

		// Removes every entry with fishMainId from the given list in place and returns the same
		// list; null in gives null out.
		if (listFishs!=null) {

			for(int i = 0; i < listFishs.Count; i++){
				
				if(fishMainId==listFishs[i].m_iMainID){
					// As in RemoveFish, an adjacent duplicate that shifts into slot i is not
					// checked in this pass.
					listFishs.RemoveAt(i);
				}
			}
		}
		return listFishs;
	}



    /// <summary>
    /// Freezing applies only to common fish, so obstacles and props keep their state.
    /// </summary>
    public void AddFreeze()
    {
        for (int i = 0; i < lisFishs.Count; i++)
        {
            if (lisFishs[i].fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_CommonFish)
            {
                lisFishs[i].HandleAddFreezeStatus();
            }
        }
    }



    /// <summary>
    /// Unlike AddFreeze, unfreezing is sent to every entry, obstacles included.
    /// </summary>
    public void RemoveFreeze()
    {
        for (int i = 0; i < lisFishs.Count; i++)
        {
			lisFishs[i].HandleRemoveFreezeStatus();
        }
    }


    /// <summary>
    /// Same screen-space circle and radius scaling as AddFishMineEffect, but obstacles are ignored
    /// and there is no chaining.
    /// </summary>
    public void AddSonarEffect(BY_MinerFishBase minerFish, float radius) {

        if (minerFish == null || minerFish.m_pFishBodyInfo == null)
        {
            return;
        }
        //坐标换算 然后判断在不在范围内
        Vector3 objPos = BY_GunsightBase.GetInstance().Camera3D.WorldToScreenPoint(minerFish.m_pFishBodyInfo.transform.position);

        CollisionPoint centerPoint = new CollisionPoint();
        centerPoint.x = (int)objPos.x;
        centerPoint.y = (int)objPos.y;

        int radius2 = (int)(radius) * BY_GlobalData.w_Screen / 1200;
        List<BY_FishBase> explodeFishList = new List<BY_FishBase>();
        for (int i = 0; i < lisFishs.Count; i++)
        {
            if ((lisFishs[i].fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_CommonFish && BY_FishCollision.PtInCircle(lisFishs[i].GetCollision(), centerPoint, radius2)))//范围内的普通鱼触发响应
            {
                explodeFishList.Add(lisFishs[i]);
            }
        }


        // The sonar fish is caught first, then each common fish in range that is still in lisFishs
        // is caught through the same HandleCaughtFish call, not killed by explosion.
        UI_GoldenMiner.self.HandleCaughtFish(minerFish, false);//杀死触发的鱼

        if (explodeFishList != null)
        {
            for (int k = 0; k < explodeFishList.Count; k++)
            {
                for (int j = 0; j < lisFishs.Count; j++)
                {
                    if (explodeFishList[k].m_iMainID == lisFishs[j].m_iMainID)
                    {
                        UI_GoldenMiner.self.HandleCaughtFish(lisFishs[j], false);//杀死鱼群
                        break;
                    }
                }
            }
        }
    }


    public void CleanAllData()
    {

        // Destroying the node also destroys every fish view parented under it, because Unity
        // destroys children with their parent.
        GameObject.Destroy(Obj_FishNode);
        Obj_FishNode = null;

        lisFishs.Clear();
        // Leaves the manager with no list and no node.
        lisFishs = null;
    }




    }


}
