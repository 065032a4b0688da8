/*
 * Moves one fish through legs between random points in the tank. Each leg first turns the fish
 * toward its target while drifting forward, then lerps it in a straight line at the current speed;
 * a finished leg picks a new random target. While the fish is in the produce state, it chases the
 * nearest food instead and reports a catch to AQ_Tank. A timed boost raises the speed, and the
 * per-second step of a leg is recomputed when the speed or target changes.
 */
using UnityEngine;
using Happy_BuYu.Game;

/// <summary>
/// 鱼运动轨迹
/// </summary>
public class AQ_FishTrack : AQ_FishTrackBase
{
	private const string TAG = "AQ_FishTrack ";
    //鱼加速
    public const float ADD_SPEED = 2f;
    /// <summary>
    /// Start of the current straight leg: mFactor 0 is here and 1 is endPoint.
    /// </summary>
    public Vector3 startPos;
    public Vector3 endPoint;
    /// <summary>
    /// True during a leg's turning phase. SetAimPosAndSpeedVec sets it, and it clears once the
    /// heading is within 5 degrees.
    /// </summary>
    private bool isRotation = false;
    public bool isTurnRight = false;
    /// <summary>
    /// 鱼寻找的食物
    /// </summary>
    public AQ_Tank.FishFood fishFood;
    /// <summary>
    /// 加速时间
    /// </summary>
    public float addTime = 0;


    /// <summary>
    /// Share of the straight leg done, from 0 to 1; mAmountPerDelta is how much it grows per
    /// second.
    /// </summary>
    private float mFactor = 0;
    private float mAmountPerDelta = 0;

    private Vector3 center_pos;//定义圆心
    float _radius_length;
    /// <summary>
    /// Degrees turned so far in the turning phase; reaching 360 ends the leg.
    /// </summary>
    float totalRotation;//初始化鱼转动度数记录
    float temp_angle;
    public AQ_Fish fish;
	/// <summary>
	/// Runs once per frame and steps with deltaTime, so the movement rate per second is fixed.
	/// </summary>
	public void Update () {
        //加速时间
        if (addTime > 0)
        {
            addTime -= Time.deltaTime;
            if (addTime <= 0)
            {
                // Boost expiry goes through AddSpeed(-1). Its guard passes because addTime is no
                // longer positive, so the speed drops back to base and the leg rate and animation
                // speed follow.
                AddSpeed(-1);
            }
        }
        if (fish.go_FishBody_tm == null)
        {
            return;
        }
        bool isOver = false;
        //找食物
        if (fish.state == AQ_Fish.STATE_PRODUCE && !AQ_Tank.sendFishList.Contains(fish))
        {
            // A fish already in AQ_Tank.sendFishList skips the food chase and keeps swimming its
            // legs.
            findNearFood();
            //鱼正在找食物
            if (fishFood == null)
            {
                isOver = UpdateSlerpTargetPosMove(endPoint);
            }
            else if (fishFood.isAlive && fishFood.trans != null)
            {
                isOver = UpdateSlerpToFishFood(fishFood);
                //到达食物了
                if (isOver)
                {
                    AQ_Tank.self.FishEatFood(fish, fishFood);
                    fishFood = null;
                }
            }
            else
            {
                // The food was eaten or removed, so the target is dropped and the leg ends; a new
                // random point is chosen below.
                fishFood = null;
                isOver = true;
            }
        }
        else
        {
            isOver = UpdateSlerpTargetPosMove(endPoint);
        }
        if (isOver)
        {
            startPos = fish.go_FishBody_tm.position;
            isOver = true;
            // SetAimPosAndSpeedVec resets startPos, the turning phase and mFactor for the new leg.
            SetAimPosAndSpeedVec(GetRandomWorldPos(-1));
        }
    }

    /// <summary>
    /// 寻找最近的鱼食
    /// </summary>
    public void findNearFood()
    {
        // Searches only when no food is targeted, so a chase sticks to one food until it is caught
        // or gone.
        if (fishFood == null)
        {
            fishFood = AQ_Tank.self.GetNearFishFood(fish);
            if (fishFood != null)
            {
                SetAimPosAndSpeedVec(fishFood.trans.position);
            }
        }
    }

    /// <summary>
    /// 鱼自由移动（轨迹中）
    /// </summary>
    /// <param name="targetPos"></param>
    /// <returns></returns>
    public bool UpdateSlerpTargetPosMove(Vector3 targetPos)
    {
        Transform curTrans = fish.go_FishBody_tm;
        Quaternion dstRotation = Quaternion.LookRotation(targetPos - curTrans.position);
        //旋转方向要正确
        //转身
        if (isRotation)
        {
            float oldAngleY = curTrans.localEulerAngles.y;
            // Compares the raw Y Euler angles; above 5 degrees, the fish keeps turning.
            float rotationAngle = Mathf.Abs(dstRotation.eulerAngles.y - curTrans.localEulerAngles.y);
            //未开始头还没对准
            if (rotationAngle > 5f)
            {
                //此处的趋近于一个常量目标
                curTrans.rotation = Quaternion.Slerp(curTrans.rotation, dstRotation, getSpeed() * Time.deltaTime);
                curTrans.localEulerAngles = new Vector3(curTrans.localEulerAngles.x, curTrans.localEulerAngles.y, 0);

                // The per-frame turn wraps across 0: going from 350 to 10 reads 340 and becomes
                // 20.
                float diff_angle = Mathf.Abs(curTrans.localEulerAngles.y - oldAngleY);
                if (diff_angle > 180)
                {
                    diff_angle = Mathf.Abs(diff_angle - 360);
                }
                totalRotation += diff_angle;
                float disTarget = Vector3.Distance(curTrans.position, targetPos);
                //鱼转身正常完成 马上转了360度
                if (totalRotation >= 360)
                {
                    // A full circle without lining up ends the leg, so Update picks a new target.
                    return true;
                }
                //设置条件后鱼身前移动
                curTrans.position += curTrans.forward * 1f * Time.deltaTime;
                return false;
            }
            else
            {
                //头已对准，开始直线移动
                startPos = curTrans.position;
                float dist = Vector3.Distance(startPos, targetPos);
                // Rate = speed / distance: 5 units at speed 1 gives 0.2 per second, a 5-second
                // leg.
                mAmountPerDelta = 1 / (dist / getSpeed());
                mFactor = 0;
                totalRotation = 0;

                isRotation = false;
            }
        }
        mFactor += mAmountPerDelta * Time.deltaTime;
        mFactor = Mathf.Clamp01(mFactor);
        // Straight-line lerp from startPos to targetPos by mFactor.
        Vector3 v3 = startPos * (1 - mFactor) + targetPos * mFactor;

        if (mFactor >= 1)
        {
            curTrans.LookAt(v3);
        }
        else
        {
            curTrans.rotation = Quaternion.Slerp(curTrans.rotation, dstRotation, getSpeed() * Time.deltaTime);
        }
        // Roll is zeroed so the fish stays upright.
        curTrans.localEulerAngles = new Vector3(curTrans.localEulerAngles.x, curTrans.localEulerAngles.y, 0);
        curTrans.position = v3;
        if (mFactor >= 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 鱼吃食物 进去前的定位点
    /// </summary>
    /// <param name="fishFood"></param>
    /// <returns></returns>
    public bool UpdateSlerpToFishFood(AQ_Tank.FishFood fishFood)
    {
        Vector3 ep = fishFood.trans.position;
        Transform curTrans = fish.go_FishBody_tm;
        float dist1 = Vector3.Distance(curTrans.position, ep);
        //吃
        if (dist1 < 0.2)
        {
            // Being within 0.2 units of the food counts as caught.
            return true;
        }

        // Steering aims at the food's next position rather than where it is now.
        ep = fishFood.getNextPosition();
        Quaternion dstRotation = Quaternion.LookRotation(ep - curTrans.position);
        //旋转方向要正确
        if (isRotation)
        {
            float oldAngleY = curTrans.localEulerAngles.y;
            float rotationAngle = Mathf.Abs(dstRotation.eulerAngles.y - curTrans.localEulerAngles.y);

            if (rotationAngle > 5f)
            {
                // Quaternion.Slerp clamps t to 1, so a t of 5 turns the fish fully to the target
                // at once.
                curTrans.rotation = Quaternion.Slerp(curTrans.rotation, dstRotation, 5);

                curTrans.localEulerAngles = new Vector3(curTrans.localEulerAngles.x, curTrans.localEulerAngles.y, 0);

                curTrans.position += curTrans.forward * 1f * Time.deltaTime;
                return false;
            }
            else
            {
                isRotation = false;
            }
        }

        curTrans.rotation = Quaternion.Slerp(curTrans.rotation, dstRotation, 5);

        curTrans.localEulerAngles = new Vector3(curTrans.localEulerAngles.x, curTrans.localEulerAngles.y, 0);

        // Chases at speed + 0.5 units per second, and ends only through the distance check above.
        curTrans.position += curTrans.forward * (getSpeed() + 0.5f) * Time.deltaTime;

        return false;
    }


    /// <summary>
    /// 获取速度
    /// </summary>
    /// <returns></returns>
    public float getSpeed()
    {
        if (addTime > 0)
        {
            // The boost adds ADD_SPEED, so base speed 1 becomes 3.
            return ADD_SPEED + fish.speed;
        }
        else
        {
            return fish.speed;
        }
    }

    /// <summary>
    /// 鱼加速
    /// </summary>
    /// <param name="time">加速时间</param>
    public void AddSpeed(float time)
    {
        //正在加速
        if (addTime > 0)
        {
            // A running boost is not extended or restarted.
            return;
        }
        addTime = time;

        Vector3 targetPos = endPoint;

        float dist = Vector3.Distance(startPos, targetPos);
        // Recomputes the rate from the whole leg distance while mFactor keeps its value, so the
        // remaining share is covered at the new speed. For 6 units at speed 3, that is 0.5 per
        // second instead of 0.167.
        mAmountPerDelta = 1 / (dist / getSpeed());

        AQ_GameMain.self.fishAnimManage.ChangeSpeed(fish, getSpeed());
    }

    /// <summary>
    /// 设置目标点和朝向
    /// </summary>
    /// <param name="targetPos"></param>
    public void SetAimPosAndSpeedVec(Vector3 targetPos)
    {
        endPoint = targetPos;
        startPos = fish.go_FishBody_tm.localPosition;
        //设置方向
        float cross = Vector3.Cross(fish.go_FishBody_tm.forward.normalized, (targetPos - fish.go_FishBody_tm.position).normalized).y;
        // A positive Y in forward × direction means the target is to the right; facing +Z with the
        // target along +X gives Y = 1.
        if (cross >= 0)
        {
            isTurnRight = true;
        }
        else
        {
            isTurnRight = false;
        }
        totalRotation = 0f;


        //是否有转身的动作
        isRotation = true;

        mFactor = 0;
        // The turning phase recomputes this rate from its own start point once the fish is lined
        // up.
        mAmountPerDelta = 1 / (Vector3.Distance(startPos, targetPos) / getSpeed());

    }

    /// <summary>
    ///   获取这个屏幕内的点 的点在 相机传过来的 z 上
    ///   z 是鱼 的z 轴位置
    /// </summary>
    /// <param name="z"></param>
    /// <returns></returns>
    public Vector3 GetRandomWorldPos(float z)
    {
        // The area type is chosen from the previous one and stored in type for the next call.
        int fish_at_type = AQ_FishTrackBase.GetRandomAreaType(type);
        Vector3 dstPos = GetRandomScreenVecByAT(fish_at_type);
        //真三维坐标
        Vector3 result = dstPos;
        // Every call shown passes -1, so the depth comes from getRandomZ.
        if (z > 0)
        {
            result.z = z;
        }
        else
        {
            result.z = getRandomZ();
        }
        type = fish_at_type;
        return result;
    }

    /// <summary>
    /// 随机获取位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetRandomWorldPos2()
    {
        // Next's upper bound is exclusive, so x is a random share of an integer in -7..7 and y of
        // one in -3..2. That puts x in (-7, 7) and y in (-3, 2).
        float x = (float)ran.NextDouble() * ran.Next(-7, 8);
        float y = (float)ran.NextDouble() * ran.Next(-3, 3);
        float z = getRandomZ();
        return new Vector3(x,y,z);
    }
    /// <summary>
    /// 随机获取深度点
    /// </summary>
    /// <returns></returns>
    public float getRandomZ()
    {
        // Depth is 30 ± depth_half: with depth_half 2, 30 + r × 4 − 2 lies in [28, 32).
        return (float)(30d + ran.NextDouble() * depth_half * 2 - depth_half);
    }

}
