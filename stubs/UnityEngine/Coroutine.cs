// Stand-in for UnityEngine's coroutines (no engine here): Coroutine, the yield instructions and the scheduler the frame loop runs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly string MethodName;
        internal readonly IEnumerator Routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner;
            MethodName = methodName;
            Routine = routine;
        }

        internal bool Done { get; set; }
        /// <summary>Scaled time to resume at (WaitForSeconds), or -1.</summary>
        internal float ResumeTime { get; set; }
        internal bool WaitsEndOfFrame { get; set; }
        internal Coroutine WaitsFor { get; set; }
        /// <summary>Frame in which it last ran: a coroutine runs at most once per frame phase.</summary>
        internal int LastFrame { get; set; }
    }

    /// <summary>The running coroutines, in start order.</summary>
    internal static class Coroutines
    {
        private const float TimeEpsilon = 1e-4f;

        private static readonly List<Coroutine> _running = new List<Coroutine>();

        internal static void Clear()
        {
            _running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine, methodName);
            _running.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        private static void Advance(Coroutine coroutine)
        {
            coroutine.ResumeTime = -1f;
            coroutine.WaitsEndOfFrame = false;
            coroutine.WaitsFor = null;
            coroutine.LastFrame = Time.frameCount;
            while (!coroutine.Done)
            {
                bool moved;
                try
                {
                    moved = coroutine.Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutine.Done = true;
                    return;
                }
                if (coroutine.Done)
                {
                    return;
                }
                if (!moved)
                {
                    coroutine.Done = true;
                    return;
                }
                object current = coroutine.Routine.Current;
                if (current is Coroutine)
                {
                    Coroutine child = (Coroutine)current;
                    if (child.Done)
                    {
                        continue;
                    }
                    coroutine.WaitsFor = child;
                    return;
                }
                if (current is WaitForSeconds)
                {
                    coroutine.ResumeTime = Time.time + ((WaitForSeconds)current).Seconds;
                    return;
                }
                if (current is WaitForEndOfFrame)
                {
                    coroutine.WaitsEndOfFrame = true;
                    return;
                }
                // null or anything else: the next frame
                return;
            }
        }

        /// <summary>The frame's resumption phase (after Update).</summary>
        internal static void Resume()
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (coroutine.Done || coroutine.WaitsEndOfFrame || coroutine.LastFrame == Time.frameCount)
                {
                    continue;
                }
                if (coroutine.WaitsFor != null && !coroutine.WaitsFor.Done)
                {
                    continue;
                }
                if (coroutine.ResumeTime >= 0f && Time.time + TimeEpsilon < coroutine.ResumeTime)
                {
                    continue;
                }
                Advance(coroutine);
            }
            _running.RemoveAll(c => c.Done);
        }

        /// <summary>The frame's last phase: WaitForEndOfFrame.</summary>
        internal static void ResumeEndOfFrame()
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (!coroutine.Done && coroutine.WaitsEndOfFrame)
                {
                    Advance(coroutine);
                }
            }
            _running.RemoveAll(c => c.Done);
        }

        internal static void Stop(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.Done = true;
            }
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine coroutine in _running)
            {
                if (coroutine.Owner == owner && coroutine.MethodName == methodName)
                {
                    coroutine.Done = true;
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in _running)
            {
                if (ReferenceEquals(coroutine.Owner, owner))
                {
                    coroutine.Done = true;
                }
            }
        }
    }
}
