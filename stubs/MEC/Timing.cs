// Stand-in for the MEC (More Effective Coroutines) plug-in: IEnumerator<float> coroutines run by the frame loop
// (UnityEngine.StandIn.Engine.UpdateTick). A coroutine yields the local time at which it wants to resume
// (Timing.WaitForSeconds); any value not later than now waits one frame; WaitUntilDone holds it until another
// coroutine or an AsyncOperation is done. Written from the game's calls only.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace MEC
{
    /// <summary>Where a coroutine runs: Update and SlowUpdate (7 times a second) on scaled time,
    /// RealtimeUpdate on unscaled time. All are stepped after the behaviours' Update and Unity's coroutines.</summary>
    public enum Segment { Update, SlowUpdate, RealtimeUpdate }

    /// <summary>Names a coroutine started by Timing.RunCoroutine.</summary>
    public struct CoroutineHandle
    {
        internal Timing.Routine routine;
        internal bool IsDone => routine == null || routine.done;
    }

    public static class Timing
    {
        internal sealed class Routine
        {
            internal IEnumerator<float> body;
            internal Segment segment;
            internal bool done;
            internal float resumeAt;        // local time of the segment at which to step again
            internal int steppedFrame;      // a coroutine steps at most once a frame
            internal Func<bool> hold;       // set by WaitUntilDone while the coroutine waits on something
        }

        const float SlowUpdatePeriod = 1f / 7f;
        const float Epsilon = 1e-5f;        // float clock drift: a wait that ends "now" is over
        static readonly List<Routine> routines = new List<Routine>();
        static Routine current;
        static float nextSlowUpdate;

        static Timing()
        {
            Engine.UpdateTick += Tick;
            Engine.ResetHooks += () => { routines.Clear(); current = null; nextSlowUpdate = 0f; };
        }

        static float LocalTime(Segment s) => s == Segment.RealtimeUpdate ? Time.unscaledTime : Time.time;

        /// <summary>Starts the coroutine in the Update segment; its first step runs now.</summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine) => RunCoroutine(coroutine, Segment.Update);

        /// <summary>Starts the coroutine in the given segment; its first step runs now.</summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment)
        {
            if (coroutine == null) return default;
            var r = new Routine { body = coroutine, segment = segment };
            routines.Add(r);
            Step(r);
            return new CoroutineHandle { routine = r };
        }

        /// <summary>The local time, waitTime seconds from now, of the segment of the running coroutine.</summary>
        public static float WaitForSeconds(float waitTime)
            => LocalTime(current?.segment ?? Segment.Update) + (float.IsNaN(waitTime) ? 0f : waitTime);

        /// <summary>Holds the running coroutine until the other one is done (yield the result).</summary>
        public static float WaitUntilDone(CoroutineHandle otherCoroutine) => Hold(() => otherCoroutine.IsDone);

        /// <summary>Runs the coroutine in the running coroutine's segment and holds the caller until it is done.</summary>
        public static float WaitUntilDone(IEnumerator<float> newCoroutine)
            => WaitUntilDone(RunCoroutine(newCoroutine, current?.segment ?? Segment.Update));

        /// <summary>Holds the running coroutine until the operation is done.</summary>
        public static float WaitUntilDone(AsyncOperation operation) => Hold(() => operation == null || operation.isDone);

        static float Hold(Func<bool> ready)
        {
            if (current != null) current.hold = ready;
            return float.NaN;
        }

        static void Step(Routine r)
        {
            var saved = current;
            current = r;
            try
            {
                while (true)
                {
                    r.hold = null;
                    bool more;
                    try { more = r.body.MoveNext(); }
                    catch (Exception ex) { Debug.LogException(ex); more = false; }
                    if (!more) { End(r); return; }
                    r.steppedFrame = Time.frameCount;
                    float v = r.body.Current;
                    if (float.IsNaN(v) && r.hold != null)
                    {
                        if (r.hold()) continue;          // what it waits on is already done: go on now
                        return;
                    }
                    r.hold = null;
                    r.resumeAt = float.IsNaN(v) ? float.NegativeInfinity : v;
                    return;
                }
            }
            finally { current = saved; }
        }

        static void End(Routine r)
        {
            r.done = true; r.hold = null;
            routines.Remove(r);
            try { r.body.Dispose(); } catch (Exception ex) { Debug.LogException(ex); }
        }

        // Steps every coroutine whose wait is over, in the order they were started; passes repeat so that one
        // held by WaitUntilDone goes on in the same frame as the coroutine it waits on ends.
        static void Tick()
        {
            bool slowDue = Time.time + Epsilon >= nextSlowUpdate;
            if (slowDue) nextSlowUpdate = Time.time + SlowUpdatePeriod;
            bool stepped = true;
            while (stepped)
            {
                stepped = false;
                foreach (var r in routines.ToArray())
                {
                    if (r.done || r.steppedFrame >= Time.frameCount || (r.segment == Segment.SlowUpdate && !slowDue)) continue;
                    if (r.hold != null) { if (!r.hold()) continue; }
                    else if (LocalTime(r.segment) + Epsilon < r.resumeAt) continue;
                    Step(r);
                    stepped = true;
                }
            }
        }
    }

    public static class TimingExtensions
    {
        /// <summary>Ends the coroutine as soon as the object is destroyed or inactive when it would step.</summary>
        public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
        {
            try
            {
                while (gameObject != null && gameObject.activeInHierarchy && coroutine.MoveNext())
                    yield return coroutine.Current;
            }
            finally { coroutine.Dispose(); }
        }
    }
}
