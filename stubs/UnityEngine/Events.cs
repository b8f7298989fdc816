// Stand-in for the Unity engine's persistent events (UnityEngine.Events): UnityAction delegates and
// UnityEvent / UnityEvent<T0> holding runtime listeners that Invoke really calls, in the order added.
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		internal abstract void ClearListeners();
		public void RemoveAllListeners() { ClearListeners(); }
	}

	public class UnityEvent : UnityEventBase {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { if (call != null) listeners.Add(call); }
		internal override void ClearListeners() { listeners.Clear(); }
		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { if (call != null) listeners.Add(call); }
		internal override void ClearListeners() { listeners.Clear(); }
		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}
	}
}
