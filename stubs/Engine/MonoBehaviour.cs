// Stand-in for Unity's MonoBehaviour (engine stub): the game's scripts; lifecycle calls by reflection, coroutines, Invoke.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;
        internal World.Life life;
        internal Action[] loop;

        public Coroutine StartCoroutine(IEnumerator routine) => StartRoutine(routine);

        // The method (any access, also in a base class) that returns IEnumerator, given the value if it takes one.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = World.FindMethod(GetType(), methodName, 1, value) ?? World.FindMethod(GetType(), methodName, 0, null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                HostLog.Write("[log] error: Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = null;
            if (m.GetParameters().Length == 1) args = new[] { World.Fit(value, m.GetParameters()[0].ParameterType) };
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(this, args); }
            catch (TargetInvocationException e) { World.Report(e.InnerException ?? e); return null; }
            return StartRoutine(routine);
        }

        Coroutine StartRoutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (gameObject == null || destroyed || !gameObject.activeInHierarchy)
            {
                HostLog.Write("[log] error: Coroutine couldn't be started because the game object '" + (gameObject == null ? "" : name) + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopAllCoroutines() => Coroutines.Stop(c => c.owner == (object)this);

        // Calls the method by name after time seconds of game time, then every repeatRate; also while disabled or inactive.
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);
    }
}
