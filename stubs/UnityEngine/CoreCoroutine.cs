// Stand-in for Unity's coroutines and yield instructions, and for Time: simulated time that PlayerLoop steps.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// In this stub, progress stays at 0.9 and then jumps to 1 when done, while Unity's rises
		/// from 0 during the load and holds at 0.9 until activation.
		/// </summary>
		public float progress { get { return done ? 1f : 0.9f; } }
		bool allow = true;
		public bool allowSceneActivation { get { return allow; } set { allow = value; if (value) PlayerLoop.WakeActivation(this); } }
		public event Action<AsyncOperation> completed;
		public void SetDone()
		{
			if (done) return;
			done = true;
			if (completed != null) completed(this);
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal string method_name;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waiting;
		float wait_until;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Stop()
		{
			finished = true;
			owner.coroutines.Remove(this);
		}

		// 待ち条件が満ちていれば進める。endOfFrame は WaitForEndOfFrame の番かどうか
		internal void Tick(bool endOfFrame)
		{
			if (finished) return;
			// WaitForFixedUpdate has no case here, so it resumes like null at the next Tick(false)
			// after Update, while Unity resumes it after a FixedUpdate step.
			if (waiting is WaitForEndOfFrame) { if (!endOfFrame) return; }
			else if (endOfFrame) return;
			else if (waiting is WaitForSeconds) { if (Time.time < wait_until) return; }
			else if (waiting is Coroutine) { if (!((Coroutine)waiting).finished) return; }
			else if (waiting is AsyncOperation) { if (!((AsyncOperation)waiting).isDone) return; }
			else if (waiting is CustomYieldInstruction) { if (((CustomYieldInstruction)waiting).keepWaiting) return; }
			Advance();
		}

		internal void Advance()
		{
			waiting = null;
			while (!finished)
			{
				if (owner == null || !owner.gameObject.activeInHierarchy) { Stop(); return; }
				var top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { PlayerLoop.Report(e); Stop(); return; }
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				var current = top.Current;
				if (current is IEnumerator && !(current is CustomYieldInstruction)) { stack.Push((IEnumerator)current); continue; }
				waiting = current;
				if (current is WaitForSeconds) wait_until = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		/// <summary>
		/// This advances only through the stepped clock, not the wall clock that Unity's
		/// realtimeSinceStartup reports.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - level_load_time; } }
		internal static float level_load_time;
	}
}
