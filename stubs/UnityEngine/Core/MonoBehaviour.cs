// Stands in for Unity's UnityEngine.MonoBehaviour: script components with messages (see Engine) and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_enableSent;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!gameObject.activeInHierarchy)
            {
                Engine.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(routine, this);
            m_coroutines.Add(c);
            Engine.s_coroutines.Add(c);
            Engine.Resume(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_owner == this)
                Engine.Finish(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_coroutines.ToArray())
                if (c.m_routine == routine)
                    Engine.Finish(c);
        }
    }
}
