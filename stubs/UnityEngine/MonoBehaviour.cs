// Stand-in for the Unity engine's behaviours and coroutines, with only the members that the
// game's scripts call. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Starts at once whether or not the owner's game object is active; Unity instead logs an
        /// error and starts nothing on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this);
            coroutine.stack.Push(routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Run();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopAllCoroutines() => Engine.coroutines.ForEach(c => c.done |= c.owner == this);

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// A running routine; a yielded IEnumerator runs nested on its stack, and stopping it stops
    /// the nested ones too.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new();
        internal bool done;
        private object wait;
        private int frame;
        private bool atEndOfFrame;
        private double until;

        internal Coroutine(MonoBehaviour owner) { this.owner = owner; }

        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame)
                return endOfFrame && (frame < Engine.frame || !atEndOfFrame);
            return !endOfFrame && frame < Engine.frame && Engine.now + 1e-9 >= until;
        }

        internal void Run()
        {
            while (!done && stack.Count > 0)
            {
                bool more;
                try
                {
                    more = stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                wait = stack.Peek().Current;
                if (wait is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                frame = Engine.frame;
                atEndOfFrame = Engine.endOfFrame;
                // Any other yielded object, including a Coroutine, just waits for a later frame
                // here, whereas Unity waits until a yielded Coroutine has finished.
                until = wait is WaitForSeconds seconds ? Engine.now + seconds.seconds : 0;
                return;
            }
            done = true;
        }
    }
}
