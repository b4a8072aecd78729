// Stand-in for UnityEngine's coroutines and yield instructions (the engine is not available here).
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

    // Yielded as a nested IEnumerator: it is asked once per frame until keepWaiting turns false.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int frame;
        float until;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var k = new Coroutine { owner = owner, root = routine, method = method };
            k.stack.Push(routine);
            Host.coroutines.Add(k);
            k.Advance();
            return k;
        }

        // Runs the routine up to its next yield (nested IEnumerators run inline).
        void Advance()
        {
            while (stack.Count > 0 && !done)
            {
                bool more;
                // An exception from the routine marks it done and propagates out of Start or
                // Host.Tick, ending that frame's stepping. Unity instead logs the exception, stops
                // only that coroutine and carries on with the others.
                try { more = stack.Peek().MoveNext(); }
                catch { done = true; throw; }
                if (!more) { stack.Pop(); continue; }
                var y = stack.Peek().Current;
                if (y is IEnumerator e) { stack.Push(e); continue; }
                wait = y;
                frame = Time.frameCount;
                if (y is WaitForSeconds s) until = Time.time + s.seconds;
                return;
            }
            done = true;
            // Whoever waits on this coroutine resumes in the same frame.
            foreach (var k in Host.coroutines.ToArray()) if (k.wait == this && !k.done) k.Advance();
        }

        bool Ready => wait switch
        {
            WaitForSeconds _ => Time.time >= until - 1e-4f,
            Coroutine c => c.done,
            _ => true
        };

        internal static void Step()
        {
            foreach (var k in Host.coroutines.ToArray())
            {
                if (k.done) continue;
                if (k.owner.destroyed || !k.owner.go.Live) { k.done = true; continue; }
                if (k.frame < Time.frameCount && k.Ready) k.Advance();
            }
            Host.coroutines.RemoveAll(k => k.done);
        }
    }
}
