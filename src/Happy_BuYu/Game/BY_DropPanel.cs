using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.UITool;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Layer of the fish scene that holds the drops and their texts: gold numbers, misses,
    /// crit bursts, fish speech bubbles, the lock marker and the flash where a drop lands. Each
    /// effect is a copy of a template child of the panel (goldNum, miss, baoJi, fishSpeak,
    /// dropGet, lockFish) that goes away after its time.
    /// </summary>
    public class BY_DropPanel : BY_BasePanel
    {
        private const string TAG = "BY_DropPanel ";

        public static BY_DropPanel self = null;

        /// <summary>
        /// How long (seconds) a gold number, miss, burst or landing flash stays.
        /// </summary>
        public const float EFFECT_TIME = 1.5f;

        public UILabel goldNum;
        public GameObject miss;
        public GameObject baoJi;
        public GameObject fishSpeak;
        public GameObject dropGet;
        public GameObject lockFish;

        private class TimedEffect
        {
            public GameObject go;
            public float fEndTime;
        }

        private List<TimedEffect> m_lisEffect = new List<TimedEffect>();
        private Dictionary<long, GameObject> m_dicFishSpeak = new Dictionary<long, GameObject>();

        public override void Awake()
        {
            self = this;
            base.Awake();
            SetTemplateHide(goldNum != null ? goldNum.gameObject : null);
            SetTemplateHide(miss);
            SetTemplateHide(baoJi);
            SetTemplateHide(fishSpeak);
            SetTemplateHide(dropGet);
            SetTemplateHide(lockFish);
        }

        private static void SetTemplateHide(GameObject go)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }

        public void OnDestroy()
        {
            if (self == this)
            {
                self = null;
            }
        }

        private GameObject CloneTemplate(GameObject template, Vector3 pos)
        {
            if (template == null)
            {
                return null;
            }
            GameObject go = Instantiate(template);
            go.transform.parent = transform;
            go.transform.localPosition = pos;
            go.transform.localScale = template.transform.localScale;
            go.SetActive(true);
            return go;
        }

        private void AddTimedEffect(GameObject go, float fTime)
        {
            if (go == null)
            {
                return;
            }
            TimedEffect eff = new TimedEffect();
            eff.go = go;
            eff.fEndTime = Time.time + fTime;
            m_lisEffect.Add(eff);
        }

        public void Update()
        {
            for (int i = m_lisEffect.Count - 1; i >= 0; i--)
            {
                if (Time.time >= m_lisEffect[i].fEndTime)
                {
                    if (m_lisEffect[i].go != null)
                    {
                        Destroy(m_lisEffect[i].go);
                    }
                    m_lisEffect.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The gold a catch is worth (fish gold times bet) shows above the catch.
        /// </summary>
        public void AddGoldNum(int iGoldNum, int iBetValue, Vector3 pos, int iPos)
        {
            GameObject go = CloneTemplate(goldNum != null ? goldNum.gameObject : null, pos);
            if (go == null)
            {
                return;
            }
            go.GetComponent<UILabel>().text = "+" + (iGoldNum * iBetValue);
            AddTimedEffect(go, EFFECT_TIME);
        }

        public void AddMiss(Vector3 pos, bool bSelf)
        {
            AddTimedEffect(CloneTemplate(miss, pos), EFFECT_TIME);
        }

        /// <summary>
        /// Crit burst at pos, scaled by scale.
        /// </summary>
        public void AddBaoJiEff(Vector3 pos, Vector3 scale)
        {
            GameObject go = CloneTemplate(baoJi, pos);
            if (go == null)
            {
                return;
            }
            go.transform.localScale = scale;
            AddTimedEffect(go, EFFECT_TIME);
        }

        /// <summary>
        /// A drop reached its seat: a short flash where it landed.
        /// </summary>
        public void Eff_DropGet(BY_PropBase prop)
        {
            AddTimedEffect(CloneTemplate(dropGet, prop.m_vAimPos), EFFECT_TIME / 2);
        }

        /// <summary>
        /// The lock marker shows while the local player's cannon is locked on a fish.
        /// </summary>
        public void UpdateLockFish()
        {
            if (lockFish == null)
            {
                return;
            }
            BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
            lockFish.SetActive(myPlay != null && myPlay.bContainLockFishStatus());
        }

        private static long GetFishKey(int iMainID, int iSubID)
        {
            return ((long)iMainID << 16) | (uint)(iSubID & 0xFFFF);
        }

        public void AddFishSpeakInfo(int iMainID, int iSubID, string strSpeak, Vector3 pos)
        {
            RemoveFishSpeakInfo(iMainID, iSubID);
            GameObject go = CloneTemplate(fishSpeak, pos);
            if (go == null)
            {
                return;
            }
            UILabel lab = go.GetComponentInChildren<UILabel>();
            if (lab != null)
            {
                lab.text = strSpeak;
            }
            m_dicFishSpeak[GetFishKey(iMainID, iSubID)] = go;
        }

        public void UpdateFishSpeakInfo(int iMainID, int iSubID, Vector3 pos)
        {
            GameObject go = null;
            if (m_dicFishSpeak.TryGetValue(GetFishKey(iMainID, iSubID), out go) && go != null)
            {
                go.transform.localPosition = pos;
            }
        }

        public void RemoveFishSpeakInfo(int iMainID, int iSubID)
        {
            long lKey = GetFishKey(iMainID, iSubID);
            GameObject go = null;
            if (m_dicFishSpeak.TryGetValue(lKey, out go))
            {
                m_dicFishSpeak.Remove(lKey);
                if (go != null)
                {
                    Destroy(go);
                }
            }
        }
    }
}
