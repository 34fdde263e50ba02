// Stand-in for UnityEngine.MonoBehaviour: coroutines, Invoke and print. The lifecycle methods a script declares
// (Awake, OnEnable, Start, Update, ...) are found by reflection and called by Engine.cs.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartNamed(methodName, null, 0); }
        public Coroutine StartCoroutine(string methodName, object value) { return StartNamed(methodName, value, 1); }
        Coroutine StartNamed(string methodName, object value, int argCount)
        {
            var m = Engine.Named(GetType(), methodName, argCount);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(this, argCount == 0 ? null : new[] { value }); }
            catch (System.Reflection.TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
            return Engine.StartRoutine(this, e, methodName);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopRoutines(this, routine, null, null); }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) Engine.StopRoutines(this, null, routine, null); }
        public void StopCoroutine(string methodName) { if (methodName != null) Engine.StopRoutines(this, null, null, methodName); }
        public void StopAllCoroutines() { Engine.StopAll(this); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
