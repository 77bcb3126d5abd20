// Stands in for Unity's UnityEngine.Coroutine: the handle of a running coroutine.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly IEnumerator m_routine;
        internal readonly MonoBehaviour m_owner;
        internal double m_resumeAt;
        internal int m_frame;
        internal bool m_done;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner)
        {
            m_routine = routine;
            m_owner = owner;
        }
    }
}
