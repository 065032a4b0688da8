// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        internal readonly string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;

        // what the coroutine waits for (set by its last yield)
        internal int m_waitFrame;
        internal float m_waitTime;
        internal float m_waitRealtime;
        internal bool m_endOfFrame;
        internal Coroutine m_waitCoroutine;
        internal CustomYieldInstruction m_waitCustom;
        internal AsyncOperation m_waitOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_owner = owner;
            m_root = routine;
            m_methodName = methodName;
            m_stack.Push(routine);
        }

        internal void ClearWait()
        {
            m_waitFrame = int.MaxValue;
            m_waitTime = -1f;
            m_waitRealtime = -1f;
            m_endOfFrame = false;
            m_waitCoroutine = null;
            m_waitCustom = null;
            m_waitOp = null;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_until = -1f;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0f) m_until = Time.s_realtime + waitTime;
                return Time.s_realtime < m_until;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_isDone;

        public bool isDone { get { return m_isDone; } }

        /// <summary>
        /// Progress in this stub is only 0 before Finish and 1 after it, while Unity reports values
        /// in between as the operation loads.
        /// </summary>
        public float progress { get { return m_isDone ? 1f : 0f; } }

        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;

        /// <summary>
        /// Finish sets isDone without looking at allowSceneActivation, while in Unity a scene load
        /// with allowSceneActivation false stops at 0.9 progress and isDone stays false.
        /// </summary>
        internal void Finish() { m_isDone = true; }
    }
}
