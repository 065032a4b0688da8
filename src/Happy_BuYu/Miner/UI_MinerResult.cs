using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Sdk;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// Settlement of a golden-miner level: the bonus fish burst, the props won are shown in the
    /// award panel ("190"), then the win or fail screen opens.
    /// </summary>
    public class UI_MinerResult : MonoBehaviour
    {
        private const string TAG = "UI_MinerResult ";

        public enum ResultType
        {
            TYPE_SUCCESS = 1,//通关
            TYPE_TIMEOVER = 2//失败
        }

        public static UI_MinerResult self;

        /// <summary>
        /// Start offsets of the six score stars that fly from a caught fish.
        /// </summary>
        public static float[][] startPosition = new float[][]
        {
            new float[] { -40f, 0f, 0f },
            new float[] { 0f, 20f, 0f },
            new float[] { 40f, 0f, 0f },
            new float[] { -20f, -20f, 0f },
            new float[] { 20f, -20f, 0f },
            new float[] { 0f, 0f, 0f }
        };

        public ResultType resultType;

        /// <summary>
        /// Props won in this level; the pass reply appends, ShowUI empties it.
        /// </summary>
        public List<BY_MinerNetSender.MsgGetMinerPropInfoResDef> list_RandomProp = new List<BY_MinerNetSender.MsgGetMinerPropInfoResDef>();

        /// <summary>
        /// Explosion effect template, also used by the gunsight for blown-up fish.
        /// </summary>
        public GameObject clone_explode;

        private List<GameObject> list_Explode = new List<GameObject>();

        void Awake()
        {
            self = this;
            clone_explode = transform.FindChild("clone_explode").gameObject;
            clone_explode.SetActive(false);
        }

        /// <summary>
        /// fishArr holds the fish that earned a bonus from the time or steps left (may be null).
        /// </summary>
        public void ShowUI(ResultType type, BY_MinerFishBase[] fishArr)
        {
            resultType = type;
            gameObject.SetActive(true);

            float delay = 0f;
            if (fishArr != null)
            {
                for (int i = 0; i < fishArr.Length; i++)
                {
                    if (fishArr[i] == null || fishArr[i].m_pFishBodyInfo == null)
                    {
                        continue;
                    }
                    Vector3 v3_Postion = fishArr[i].m_pFishBodyInfo.transform.position;
                    Vector3 v3_Body = Tools.GetVector3(v3_Postion.x / BY_GoldenMinerData.CHANGE_SCALE, v3_Postion.y / BY_GoldenMinerData.CHANGE_SCALE, 0);
                    GameObject eff = i < list_Explode.Count ? list_Explode[i] : null;
                    if (eff == null)
                    {
                        eff = Tools.Instantiate(clone_explode, transform, v3_Body, Vector3.one);
                        list_Explode.Add(eff);
                    }
                    eff.transform.localPosition = v3_Body;
                    eff.SetActive(false);
                    eff.SetActive(true);
                    fishArr[i].m_pFishBodyInfo.SetActive(false);
                }
                if (fishArr.Length > 0)
                {
                    delay = 1f;
                }
            }
            Invoke("ShowAward", delay);
        }

        /// <summary>
        /// With props won the award panel opens and its OK button opens the win or fail screen;
        /// otherwise that screen opens at once.
        /// </summary>
        private void ShowAward()
        {
            for (int i = 0; i < list_Explode.Count; i++)
            {
                list_Explode[i].SetActive(false);
            }
            gameObject.SetActive(false);

            if (list_RandomProp.Count > 0)
            {
                int[][] awardArr = new int[list_RandomProp.Count][];
                for (int i = 0; i < list_RandomProp.Count; i++)
                {
                    awardArr[i] = new int[] { list_RandomProp[i].iPropId, list_RandomProp[i].iPropAmount };
                }
                list_RandomProp.Clear();

                UI_ShowAwardUI04.ExParam exParam = new UI_ShowAwardUI04.ExParam();
                exParam.list_Award = awardArr;
                exParam.fromType = UI_ShowAwardUI04.FromType.FromType_GolderMiner;
                UIManager.OpenUI("190", exParam);
                return;
            }

            if (resultType == ResultType.TYPE_SUCCESS)
            {
                UI_MinerWin.ShowUI(UI_MinerMap.self.refreshCount == 2);
            }
            else
            {
                UI_MinerFail.ShowUI();
            }
        }

        public void Destroy()
        {
            CancelInvoke("ShowAward");
            self = null;
            Object.Destroy(gameObject);
        }
    }
}
