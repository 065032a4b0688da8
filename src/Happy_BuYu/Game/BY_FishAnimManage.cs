using System;
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Plays the fish clips (on each fish's Animation component) for the fish registered with
    /// it: keeps each fish's current clip and speed, stops and resumes clips, and calls the
    /// fish back once a clip that does not loop has played through.
    /// </summary>
    public class BY_FishAnimManage : MonoBehaviour
    {
        private const string TAG = "BY_FishAnimManage ";

        /// <summary>
        /// Clip names by action: 0 swim, 1 dead, 5 hit, 9 boss entry, 12 show, 16 boss entry
        /// (seen from the far seats), 17 caught by the hook.
        /// </summary>
        public static string[] actNameArr_FishAniAct = new string[] {
            "swim", "dead", "attack", "call", "protect",
            "hit", "violent", "turnLeft", "turnRight", "appear",
            "idle", "freeze", "show", "skill", "escape",
            "run", "appear2", "catch" };

        /// <summary>
        /// Normal clip speed; callers divide or multiply it for slower or faster fish.
        /// </summary>
        public static float speed_FishAni = 1f;

        private class FishAnimInfo
        {
            public Action<string> callBack;
            public string strCurAnim = string.Empty;
            public float fSpeed = 1f;
            public float fPlayTime = 0f;
            public bool bStop = false;
            public bool bCallBackDone = true;
        }

        private Dictionary<BY_FishBase, FishAnimInfo> m_dicFishAnim = new Dictionary<BY_FishBase, FishAnimInfo>();
        private List<BY_FishBase> m_lisUpdate = new List<BY_FishBase>();

        public void Init()
        {
            m_dicFishAnim.Clear();
        }

        public void Register(BY_FishBase fish, Action<string> callBack)
        {
            FishAnimInfo info = GetInfo(fish);
            info.callBack = callBack;
            info.strCurAnim = string.Empty;
            info.bStop = false;
            info.bCallBackDone = true;
        }

        public void Clear(BY_FishBase fish)
        {
            m_dicFishAnim.Remove(fish);
        }

        public void Play(BY_FishBase fish, string strAnimName)
        {
            FishAnimInfo info = GetInfo(fish);
            info.strCurAnim = strAnimName;
            info.fPlayTime = 0f;
            info.bStop = false;
            // The swim clip loops; every other clip plays once and then calls back.
            info.bCallBackDone = strAnimName == actNameArr_FishAniAct[0];

            Animation anim = fish.m_pAnimation;
            if (anim == null || anim.GetClip(strAnimName) == null)
            {
                return;
            }
            AnimationState state = anim[strAnimName];
            state.wrapMode = info.bCallBackDone ? WrapMode.Loop : WrapMode.Once;
            state.speed = info.fSpeed;
            anim.Play(strAnimName);
        }

        /// <summary>
        /// Stops the current clip where it is; bRewind also sets it back to its start.
        /// </summary>
        public void Stop(BY_FishBase fish, bool bRewind)
        {
            FishAnimInfo info = GetInfo(fish);
            info.bStop = true;
            if (bRewind)
            {
                info.fPlayTime = 0f;
            }
            Animation anim = fish.m_pAnimation;
            if (anim == null || string.IsNullOrEmpty(info.strCurAnim) || anim.GetClip(info.strCurAnim) == null)
            {
                return;
            }
            AnimationState state = anim[info.strCurAnim];
            state.speed = 0f;
            if (bRewind)
            {
                state.time = 0f;
            }
        }

        public bool GetBStop(BY_FishBase fish)
        {
            FishAnimInfo info = null;
            if (m_dicFishAnim.TryGetValue(fish, out info))
            {
                return info.bStop;
            }
            return false;
        }

        public void ChangeSpeed(BY_FishBase fish, float fSpeed)
        {
            FishAnimInfo info = GetInfo(fish);
            info.fSpeed = fSpeed;
            Animation anim = fish.m_pAnimation;
            if (info.bStop || anim == null || string.IsNullOrEmpty(info.strCurAnim) || anim.GetClip(info.strCurAnim) == null)
            {
                return;
            }
            anim[info.strCurAnim].speed = fSpeed;
        }

        /// <summary>
        /// Length in seconds of a clip of this fish, 0 when the fish has no such clip.
        /// </summary>
        public float GetAnimTime(BY_FishBase fish, string strAnimName)
        {
            Animation anim = fish.m_pAnimation;
            if (anim == null || anim.GetClip(strAnimName) == null)
            {
                return 0f;
            }
            return anim[strAnimName].length;
        }

        public bool IsHaveAnimationAct(BY_FishBase fish, string strAnimName)
        {
            Animation anim = fish.m_pAnimation;
            return anim != null && anim.GetClip(strAnimName) != null;
        }

        public string GetCurAnimName(BY_FishBase fish)
        {
            FishAnimInfo info = null;
            if (m_dicFishAnim.TryGetValue(fish, out info))
            {
                return info.strCurAnim;
            }
            return string.Empty;
        }

        private FishAnimInfo GetInfo(BY_FishBase fish)
        {
            FishAnimInfo info = null;
            if (!m_dicFishAnim.TryGetValue(fish, out info))
            {
                info = new FishAnimInfo();
                m_dicFishAnim[fish] = info;
            }
            return info;
        }

        public void Update()
        {
            m_lisUpdate.Clear();
            m_lisUpdate.AddRange(m_dicFishAnim.Keys);
            for (int i = 0; i < m_lisUpdate.Count; i++)
            {
                BY_FishBase fish = m_lisUpdate[i];
                FishAnimInfo info = null;
                if (!m_dicFishAnim.TryGetValue(fish, out info) || info.bStop || info.bCallBackDone)
                {
                    continue;
                }
                info.fPlayTime += Time.deltaTime * Mathf.Abs(info.fSpeed);
                if (info.fPlayTime >= GetAnimTime(fish, info.strCurAnim))
                {
                    info.bCallBackDone = true;
                    if (info.callBack != null)
                    {
                        info.callBack(info.strCurAnim);
                    }
                }
            }
        }
    }
}
