// Stand-in for the Unity engine's coroutines and yield instructions: run as Unity runs them
// (yield null, WaitForSeconds in game time, WaitForEndOfFrame, a nested Coroutine or IEnumerator,
// WWW until done; anything else waits one frame). The iterators are never reset,
// so an IEnumerator's Current keeps the last value it yielded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		static readonly List<Coroutine> running = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object waitingOn;
		float resumeAt;
		bool endOfFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) throw new ArgumentNullException(nameof(routine));
			Coroutine c = new Coroutine { owner = owner, root = routine };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("StartCoroutine on inactive " + owner.name + ": not started");
				c.done = true;
				return c;
			}
			c.stack.Push(routine);
			running.Add(c);
			c.Step();
			return c;
		}

		internal void Stop() { done = true; running.Remove(this); }
		internal static void StopWhere(Func<Coroutine, bool> match) {
			foreach (Coroutine c in running.Where(match).ToList()) c.Stop();
		}

		bool Ready(bool atEndOfFrame) {
			if (endOfFrame) return atEndOfFrame;
			if (atEndOfFrame) return false;
			if (waitingOn is Coroutine co) return co.done;
			if (waitingOn is CustomYieldInstruction cy) return !cy.keepWaiting;
			return Time.time >= resumeAt;
		}

		void Step() {
			waitingOn = null; endOfFrame = false; resumeAt = 0f;
			while (!done) {
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.Report(e); Stop(); return; }
				if (!more) {
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
				if (y is WaitForSeconds w) { resumeAt = Time.time + w.seconds; return; }
				if (y is WaitForEndOfFrame) { endOfFrame = true; return; }
				if (y is Coroutine || y is CustomYieldInstruction) {
					waitingOn = y;
					if (Ready(false)) { resumeAt = Time.time + Time.frameStep / 2f; waitingOn = null; }
					return;
				}
				resumeAt = Time.time + Time.frameStep / 2f; // yield null, WWW (already done) and anything else: next frame
				return;
			}
		}

		internal static void Tick(bool atEndOfFrame) {
			foreach (Coroutine c in running.ToList()) {
				if (c.done || !running.Contains(c)) continue;
				if (c.owner.destroyed) { c.Stop(); continue; }
				if (c.Ready(atEndOfFrame)) c.Step();
			}
		}
	}

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
