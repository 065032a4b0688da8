// Stand-in for Unity's MonoBehaviour: script base with Invoke and coroutines (lifecycle methods are called by name).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awakeCalled;
        internal bool m_startCalled;
        internal bool m_onEnableCalled;

        public bool useGUILayout { get; set; } = true;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time)
        {
            Runtime.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Runtime.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Runtime.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }

        public bool IsInvoking() { return Runtime.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Runtime.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Runtime.CallForEnumerator(this, methodName, value);
            if (routine == null) return null;
            return Runtime.StartCoroutine(this, routine, methodName);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, methodName, null, null); }

        public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutines(this, null, routine, null); }

        public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutines(this, null, null, routine); }

        public void StopAllCoroutines() { Runtime.StopAllCoroutines(this); }
    }
}
