// Stand-in for UnityEngine: coroutines and the yield instructions they wait on, resumed by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitOn;
        private int waitFrame;
        private bool waitedAtEndOfFrame;
        private float waitStart;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Whether the instruction it waits on lets it go on in this phase of the frame.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (waitOn is WaitForEndOfFrame)
                return endOfFrame && (Time.frameCount > waitFrame || !waitedAtEndOfFrame);
            if (endOfFrame || Time.frameCount <= waitFrame) return false;
            WaitForSeconds wait = waitOn as WaitForSeconds;
            if (wait != null) return Time.time - waitStart >= wait.seconds;
            Coroutine other = waitOn as Coroutine;
            if (other != null) return other.done;
            AsyncOperation op = waitOn as AsyncOperation;
            if (op != null) return op.isDone;
            return true;
        }

        internal void Advance()
        {
            while (!done)
            {
                if (!Object.Alive(owner)) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null) { stack.Push(nested); continue; }
                waitOn = current;
                waitFrame = Time.frameCount;
                waitedAtEndOfFrame = Engine.atEndOfFrame;
                waitStart = Time.time;
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
