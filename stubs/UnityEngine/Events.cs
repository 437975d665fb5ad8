// Stand-in for the Unity engine's UnityEngine.Events: UnityAction and UnityEvent (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		// the listeners in the order added; Instantiate points those whose target is in the cloned hierarchy at the copies
		internal List<Delegate> calls = new List<Delegate>();

		public void RemoveAllListeners() { calls.Clear(); }

		public void AddListener(UnityAction call) { calls.Add(call); }

		// a listener added or removed while it runs takes effect from the next Invoke
		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}
}
