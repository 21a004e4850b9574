// Stands in for the Unity engine (UnityEngine.MonoBehaviour): coroutines and Invoke by name,
// run by the PlayerLoop stand-in in scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

        sealed class PendingInvoke
        {
            internal string method;
            internal float at;
            internal float repeat;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1)
                ?? PlayerLoop.FindMethod(GetType(), methodName, value == null ? 1 : 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return Begin((IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.method == methodName)
                {
                    StopCoroutine(c);
                }
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
            routines.Remove(routine);
        }

        public void Invoke(string methodName, float time)
        {
            // A name with no matching method is dropped without a message when it comes due,
            // because Send returns early. Unity logs an error in that case.
            invokes.Add(new PendingInvoke { method = methodName, at = Time.time + time, repeat = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A rate below 0.0001 is raised to 0.0001 here, while Unity throws for a rate of zero
            // or less.
            invokes.Add(new PendingInvoke { method = methodName, at = Time.time + time, repeat = Math.Max(repeatRate, 0.0001f) });
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(p => p.method == methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { routine = routine, method = methodName };
            routines.Add(c);
            Step(c);
            return c;
        }

        void Step(Coroutine c)
        {
            c.frame = PlayerLoop.frame;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || c.done)
            {
                c.done = true;
                routines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            WaitForSeconds w = c.wait as WaitForSeconds;
            if (w != null)
            {
                c.resumeAt = Time.time + w.seconds;
            }
        }

        internal void StopAllRoutines()
        {
            foreach (Coroutine c in routines)
            {
                c.done = true;
            }
            routines.Clear();
        }

        internal void Tick()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || c.frame == PlayerLoop.frame || destroyed)
                {
                    continue;
                }
                bool ready = true;
                // Only WaitForSeconds and Coroutine are waited on. Any other yielded value,
                // including a nested IEnumerator, resumes on the next frame, while Unity runs a
                // yielded IEnumerator as a nested coroutine first.
                if (c.wait is WaitForSeconds)
                {
                    ready = Time.time >= c.resumeAt;
                }
                else if (c.wait is Coroutine)
                {
                    ready = ((Coroutine)c.wait).done;
                }
                if (ready)
                {
                    Step(c);
                }
            }
            foreach (PendingInvoke p in invokes.ToArray())
            {
                if (destroyed || !invokes.Contains(p) || Time.time < p.at)
                {
                    continue;
                }
                if (p.repeat < 0f)
                {
                    invokes.Remove(p);
                }
                else
                {
                    p.at += p.repeat;
                }
                PlayerLoop.Send(this, p.method);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        internal object wait;
        internal float resumeAt;
        internal int frame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
