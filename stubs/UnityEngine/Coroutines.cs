// Stand-in for Unity's engine (not the real engine): coroutines and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Running, NextFrame, EndOfFrame, Seconds, Other }

        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal Wait wait;
        internal int frame;      // NextFrame/Seconds: frame of the yield; EndOfFrame: first frame it may resume
        internal double dueTime; // Seconds
        internal bool finished;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new System.ArgumentNullException(nameof(routine));
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = owner };
            all.Add(c);
            owner.routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null || c.finished) return;
            c.finished = true;
            all.Remove(c);
            c.owner.routines.Remove(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            if (owner.routines.Count == 0) return;
            foreach (var c in owner.routines.ToArray()) Stop(c);
        }

        // Runs the routine to its next yield and records what it waits for.
        static void Advance(Coroutine c)
        {
            while (!c.finished)
            {
                c.wait = Coroutine.Wait.Running;
                // An exception thrown by the routine is not caught and leaves through whoever
                // called Advance, unlike Unity, which logs it and ends only that coroutine.
                bool more = c.routine.MoveNext();
                if (c.finished) return;
                if (!more)
                {
                    Stop(c);
                    foreach (var w in c.waiters.ToArray())
                        if (!w.finished) Advance(w);
                    return;
                }
                object y = c.routine.Current;
                if (y is IEnumerator nested)
                {
                    var child = Start(c.owner, nested);
                    if (child == null || child.finished) continue;
                    y = child;
                }
                c.frame = Time.frameCount;
                switch (y)
                {
                    case WaitForEndOfFrame _:
                        c.wait = Coroutine.Wait.EndOfFrame;
                        c.frame = EngineHost.inFrame && !EngineHost.endPhase ? Time.frameCount : Time.frameCount + 1;
                        break;
                    case WaitForSeconds s:
                        c.wait = Coroutine.Wait.Seconds;
                        c.dueTime = Time.timeD + s.seconds;
                        break;
                    case Coroutine other when !other.finished:
                        c.wait = Coroutine.Wait.Other;
                        other.waiters.Add(c);
                        break;
                    default:
                        c.wait = Coroutine.Wait.NextFrame;
                        break;
                }
                return;
            }
        }

        // After the Updates: null yields and due WaitForSeconds, yielded in an earlier frame.
        internal static void ResumeFrame()
        {
            foreach (var c in all.ToArray())
            {
                if (c.finished || c.frame >= Time.frameCount) continue;
                if (c.wait == Coroutine.Wait.NextFrame || (c.wait == Coroutine.Wait.Seconds && Time.timeD >= c.dueTime - 1e-7))
                    Advance(c);
            }
        }

        // At the end of the frame: WaitForEndOfFrame.
        internal static void ResumeEndOfFrame()
        {
            foreach (var c in all.ToArray())
                if (!c.finished && c.wait == Coroutine.Wait.EndOfFrame && c.frame <= Time.frameCount)
                    Advance(c);
        }
    }
}
