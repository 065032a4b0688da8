using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The fish scene's container on the main camera: holds the fish, gun, shot, net, prop and
    /// support containers, steps their logic every 50 ms frame, and keeps the pools of scene
    /// objects (by asset path) and of the general infos handed between containers.
    /// </summary>
    public class BY_GameContain : MonoBehaviour
    {
        private const string TAG = "BY_GameContain ";

        /// <summary>
        /// One logic frame: tracks, level frames and fish timers count in 50 ms steps.
        /// </summary>
        public const float LOGIC_FRAME_TIME = 0.05f;

        public static BY_GameContain m_instance = null;

        public static BY_GameContain Instance()
        {
            return m_instance;
        }

        public static void SetInstance(BY_GameContain gameContain)
        {
            m_instance = gameContain;
        }

        /// <summary>
        /// Camera object that draws the guns and bullets.
        /// </summary>
        public GameObject m_gunCamera;
        /// <summary>
        /// Camera that draws the game UI.
        /// </summary>
        public Camera m_uiCamera;
        /// <summary>
        /// Set while the level is paused (newbie guide); level frames and fish stand still.
        /// </summary>
        public bool m_bNowTollGatePause = false;

        public BY_BackGroundContain m_bgContain;

        private BY_GunContain m_gunContain;
        private BY_ShotContain m_shotContain;
        private BY_NetContain m_netContain;
        private BY_PropContain m_propContain;

        private BY_FishContain m_fishContain;
        private BY_FishTollGate m_fishTollGate;
        private BY_FishShotContain m_fishShotContain;
        private BY_SupportContain m_supportContain;

        private bool m_bGameStart = false;
        private float m_fFrameTime = 0;

        private GameObject m_poolRoot;
        private Dictionary<string, Queue<GameObject>> m_dicObjectPool = new Dictionary<string, Queue<GameObject>>();

        private Queue<PropGeneralInfo> m_queIdlePropGeneral = new Queue<PropGeneralInfo>();
        private Queue<NetGeneralInfo> m_queIdleNetGeneral = new Queue<NetGeneralInfo>();

        public void Awake()
        {
            m_poolRoot = new GameObject("gameObjectPool");
            m_gunCamera = GameObject.Find("FishGunCamera");
            m_uiCamera = UICamera.mainCamera;
        }

        public void InitGunSystem(BY_GunContain gunContain, BY_ShotContain shotContain, BY_NetContain netContain, BY_PropContain propContain)
        {
            m_gunContain = gunContain;
            m_shotContain = shotContain;
            m_netContain = netContain;
            m_propContain = propContain;
        }

        public void InitFishSystem(BY_FishContain fishContain, BY_FishTollGate fishTollGate, BY_FishShotContain fishShotContain,
            BY_SupportContain supportContain, BY_BackGroundContain bgContain)
        {
            m_fishContain = fishContain;
            m_fishTollGate = fishTollGate;
            m_fishShotContain = fishShotContain;
            m_supportContain = supportContain;
            m_bgContain = bgContain;
        }

        /// <summary>
        /// The child port has logged in and sent the level: the level starts sending fish.
        /// </summary>
        public void GameStart()
        {
            m_bGameStart = true;
            m_fFrameTime = 0;
            if (m_fishTollGate != null)
            {
                m_fishTollGate.TollGateStart(m_fishContain);
            }
        }

        /// <summary>
        /// Drops every fish creation that is still waiting (level change); live fish are not
        /// touched.
        /// </summary>
        public void ClearFishGeneral()
        {
            if (m_fishTollGate != null)
            {
                m_fishTollGate.ClearFishCreate();
            }
        }

        /// <summary>
        /// Runs the level and the fish iSkipFrame frames at once, to catch up with the server.
        /// </summary>
        public void SkipFrame(int iSkipFrame)
        {
            if (!m_bGameStart)
            {
                return;
            }
            for (int i = 0; i < iSkipFrame; i++)
            {
                FishFrame();
            }
        }

        public void Update()
        {
            if (m_gunContain != null)
            {
                m_gunContain.Update();
            }
            if (m_propContain != null)
            {
                m_propContain.Update();
            }
            if (m_bgContain != null)
            {
                m_bgContain.Update();
            }

            m_fFrameTime += Time.deltaTime;
            while (m_fFrameTime >= LOGIC_FRAME_TIME)
            {
                m_fFrameTime -= LOGIC_FRAME_TIME;
                LogicFrame();
            }
        }

        private void LogicFrame()
        {
            if (m_bGameStart)
            {
                FishFrame();
            }
            if (m_shotContain != null && m_fishContain != null)
            {
                m_shotContain.Update(m_fishContain.m_lisFishs);
            }
            if (m_netContain != null)
            {
                m_netContain.Update();
            }
            if (m_supportContain != null && m_fishContain != null)
            {
                m_supportContain.Update(m_fishContain.m_lisFishs);
            }
        }

        private void FishFrame()
        {
            if (m_bNowTollGatePause)
            {
                return;
            }
            if (m_fishTollGate != null)
            {
                m_fishTollGate.Update();
            }
            if (m_fishContain != null)
            {
                m_fishContain.Update();
            }
        }

        public void AddSupportGeneralInfo(SupportGeneralInfo supportGeneralInfo)
        {
            if (m_supportContain == null)
            {
                return;
            }
            m_supportContain.AddSupport(supportGeneralInfo);
        }

        public PropGeneralInfo GetIdlePropGeneral()
        {
            if (m_queIdlePropGeneral.Count > 0)
            {
                return m_queIdlePropGeneral.Dequeue();
            }
            return new PropGeneralInfo();
        }

        /// <summary>
        /// Creates the drop at once; the info goes back to the idle pool afterwards.
        /// </summary>
        public void AddPropGeneralInfo(PropGeneralInfo propGeneralInfo)
        {
            if (m_propContain != null)
            {
                m_propContain.AddProp(propGeneralInfo);
            }
            m_queIdlePropGeneral.Enqueue(propGeneralInfo);
        }

        public NetGeneralInfo GetIdleNetGeneral()
        {
            if (m_queIdleNetGeneral.Count > 0)
            {
                return m_queIdleNetGeneral.Dequeue();
            }
            return new NetGeneralInfo();
        }

        public void AddNetGeneral(NetGeneralInfo netGeneralInfo)
        {
            if (m_netContain != null)
            {
                m_netContain.AddNet(netGeneralInfo.iPos, netGeneralInfo.position, (int)netGeneralInfo.iBetValue);
            }
            m_queIdleNetGeneral.Enqueue(netGeneralInfo);
        }

        /// <summary>
        /// An object of the given asset path, from the pool or a new copy of the loaded asset. It
        /// comes back inactive for a new copy; callers place and activate it.
        /// </summary>
        public GameObject GetGameObject(string strPath)
        {
            Queue<GameObject> pool = null;
            if (m_dicObjectPool.TryGetValue(strPath, out pool))
            {
                while (pool.Count > 0)
                {
                    GameObject pooled = pool.Dequeue();
                    if (pooled != null)
                    {
                        return pooled;
                    }
                }
            }

            Object asset = AssetUtil.GetAsset(0, strPath);
            if (asset == null)
            {
                Debug.LogError(TAG + "GetGameObject() no asset:" + strPath);
                return null;
            }
            GameObject go = Object.Instantiate(asset) as GameObject;
            go.name = asset.name;
            return go;
        }

        /// <summary>
        /// Gives an object back to the pool of its asset path; bHide deactivates it at once.
        /// </summary>
        public void ReturnGameObject(string strPath, GameObject go, bool bHide)
        {
            if (go == null)
            {
                return;
            }
            if (bHide)
            {
                go.SetActive(false);
            }
            go.transform.parent = m_poolRoot.transform;

            Queue<GameObject> pool = null;
            if (!m_dicObjectPool.TryGetValue(strPath, out pool))
            {
                pool = new Queue<GameObject>();
                m_dicObjectPool[strPath] = pool;
            }
            if (!pool.Contains(go))
            {
                pool.Enqueue(go);
            }
        }

        public void OnDestroy()
        {
            if (m_instance == this)
            {
                m_instance = null;
            }
        }
    }
}
