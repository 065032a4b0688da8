/*
 * Tracks a hook model's collision points and its gold or normal look. SetHookData collects marker
 * bones from the hook body. Update then projects them each frame through the UI camera into
 * integer screen coordinates. CollisionObject tests those screen points against each fish's
 * collision data through BY_FishCollision. GoldHand and RemoveGoldHand swap the material on three
 * child renderers between two assets, loading each asset only once, and keep goldHand in step.
 * SetHookData must run first, because the other calls rely on Obj_HookBody and the bone list.
 */
using System;
using System.Collections.Generic;
using PokerCommon.Util;
using PokerUtil;
using UnityEngine;
using Happy_BuYu.Game;


namespace Happy_BuYu.Miner
{
    /// <summary>
    /// 钩子的基类
    /// </summary>
    public class BY_HookBase
    {
        /// <summary>
        /// 输出打印之前的标志
        /// </summary>
        private const string TAG = "BY_HookBase ";

        /// <summary>
        /// 黄金手的材质
        /// </summary>
        private Material goldMaterial = null;

        /// <summary>
        /// 普通手的材质
        /// </summary>
        private Material normalMaterial = null;

        /// <summary>
        /// 是否有金手指
        /// 如果有, 显示黄金小手
        /// 否则 显示普通的状态
        /// </summary>
        public bool goldHand = false;

        /// <summary>
        /// 游戏对象, 三维中的
        /// </summary>
        public GameObject Obj_HookBody = null;

        /// <summary>
        ///碰撞的点
        ///二维屏幕中的
        /// </summary>
        public List<CollisionPoint> lisCollisionPoint = new List<CollisionPoint>();

        /// <summary>
        /// 碰撞的点
        /// 三维场景中的点
        /// </summary>
        protected List<Transform> lisCollsion3dPoint = new List<Transform>();

        /// <summary>
        /// 移动的速度
        /// </summary>
        public float hookSpeed = 10f;

        public BY_HookBase() { }

        /// <summary>
        /// 获取需要的数据
        /// </summary>
        public void SetHookData(GameObject Obj_HookBody)
        {
            // Both lists are cleared together. ComputeCollisionPoint only appends screen points
            // when lisCollisionPoint is empty, so leftover points from an earlier body would
            // otherwise be overwritten by index against a new bone list.
            lisCollsion3dPoint.Clear();
            lisCollisionPoint.Clear();
            this.Obj_HookBody = Obj_HookBody;

            Transform bone_check_point = null;
            // Bones named Point0 to Point9 are taken in order, so there are at most ten. The loop
            // stops at the first missing name: if Point3 is absent, only Point0 to Point2 are
            // kept, even when Point4 exists.
            for (int i = 0; i < 10; i++)
            {
                bone_check_point = TransforUtil.GetBone("Point" + i, Obj_HookBody.transform);
                if (bone_check_point == null)
                {
                    break;
                }
                lisCollsion3dPoint.Add(bone_check_point);
            }
        }


        /// <summary>
        /// 每帧调用
        /// 计算坐标
        /// </summary>
        public void Update()
        {
            // Until SetHookData has filled the bone list, this projects nothing and
            // lisCollisionPoint stays empty.
            ComputeCollisionPoint();
        }

        /// <summary>
        /// 手变成金手
        /// 需要用到一个材质
        /// 需要更改木耳和手的接触面
        /// </summary>
        public void GoldHand()
        {
            // The material is loaded on the first call and then reused on later calls.
            if (goldMaterial == null)
            {
                goldMaterial = (Material)PokerCommon.Util.AssetUtil.GetAsset(0, "UIPrefab/GoldenMiner/hand_gold");
            }

            //手
            SkinnedMeshRenderer skinnedMeshRendererHand = Obj_HookBody.transform.FindChild("Hand/hand").GetComponent<SkinnedMeshRenderer>();
            skinnedMeshRendererHand.material = goldMaterial;

            //手指
            MeshRenderer mRendererHandFingle = Obj_HookBody.transform.FindChild("Hand/Bone001/Object01").GetComponent<MeshRenderer>();
            mRendererHandFingle.material = goldMaterial;

            //木耳
            MeshRenderer mRendererMuer = Obj_HookBody.transform.FindChild("Palier/zhou").GetComponent<MeshRenderer>();
            mRendererMuer.material = goldMaterial;
            // The flag is set only after all three renderers have been switched.
            goldHand = true;
        }

        /// <summary>
        /// 移除黄金掌
        /// </summary>
        public void RemoveGoldHand()
        {
            if (normalMaterial == null)
            {
                normalMaterial = (Material)PokerCommon.Util.AssetUtil.GetAsset(0, "UIPrefab/GoldenMiner/hand");
            }

            //手
            SkinnedMeshRenderer skinnedMeshRendererHand = Obj_HookBody.transform.FindChild("Hand/hand").GetComponent<SkinnedMeshRenderer>();
            skinnedMeshRendererHand.material = normalMaterial;

            //手指
            MeshRenderer mRendererHandFingle = Obj_HookBody.transform.FindChild("Hand/Bone001/Object01").GetComponent<MeshRenderer>();
            mRendererHandFingle.material = normalMaterial;

            //木耳
            MeshRenderer mRendererMuer = Obj_HookBody.transform.FindChild("Palier/zhou").GetComponent<MeshRenderer>();
            mRendererMuer.material = normalMaterial;
            goldHand = false;
        }

        /// <summary>
        /// 将三维的坐标投影到屏幕坐标
        /// 得到的即碰撞的检测点
        /// </summary>
        protected virtual void ComputeCollisionPoint()
        {
            // On the first call after a reset, screen points are created in bone order. Later
            // calls overwrite them by index and create no new objects, so the two lists stay the
            // same length.
            bool isNeedAddCollisionPoint = lisCollisionPoint.Count == 0;
            for (int i = 0; i < lisCollsion3dPoint.Count; i++)
            {
                // Screen coordinates are cast to int, which drops the fraction. For example, 120.7
                // becomes 120.
                Vector3 v3 = MyRoot.self.camera_UI_Info.WorldToScreenPoint(lisCollsion3dPoint[i].position);
                if (isNeedAddCollisionPoint)
                {
                    lisCollisionPoint.Add(new CollisionPoint((int)v3.x, (int)v3.y));
                }
                else
                {
                    lisCollisionPoint[i].x = (int)v3.x;
                    lisCollisionPoint[i].y = (int)v3.y;
                }
            }
        }

        /// <summary>
        /// 有碰撞的时候
        /// 取出钩子的坐标点进行比较
        /// 有碰撞返回碰撞的鱼, 否则返回null
        /// </summary>
        public virtual BY_MinerFishBase CollisionObject(List<BY_MinerFishBase> bumpedObjs)
        {
            // Before Update has produced any screen points, no fish can be hit.
            if (lisCollisionPoint.Count <= 0)
            {
                return null;
            }
            // The first fish in list order that collides is returned, so when several fish overlap
            // the hook, the order of bumpedObjs decides which one is caught.
            for (int i = 0; i < bumpedObjs.Count; i++)
            {
                BY_MinerFishBase fish = bumpedObjs[i];
                if (BY_FishCollision.OccurCollision(bumpedObjs[i].GetCollision(), lisCollisionPoint))
                {
                    return fish;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取碰撞的点
        /// </summary>
        /// <returns></returns>
        public List<CollisionPoint> GetCollision()
        {
            // This hands back the list field itself, and ComputeCollisionPoint updates its
            // coordinates in place on every Update.
            return lisCollisionPoint;
        }
    }
}
