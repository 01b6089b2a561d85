// Stand-in for Unity's coroutine types (UnityEngine): Coroutine, WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        int frame;
        double until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            // The end-of-frame pass never resumes a coroutine here, whereas Unity resumes
            // WaitForEndOfFrame yields there.
            if (endOfFrame || frame >= Time.frameCount) return false;
            if (waitFor is WaitForSeconds) return Time.now >= until - 1e-5;
            if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                if (!owner) { done = true; return; }
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { done = true; Host.Report(ex); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                waitFor = y;
                frame = Time.frameCount;
                if (y is WaitForSeconds) until = Time.now + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }
}
