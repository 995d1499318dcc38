/*
 * Keeps a string-keyed registry of event handlers. Each handler is added at most once per event
 * name and can be removed on request. ExecuteEvent calls each handler registered for a name, in
 * registration order, with the given argument.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class EventsManager : MonoBehaviour {

	private void Awake ()
	{
		// The first instance claims Instance; later instances still build their own dictionary but
		// cannot be reached through Instance.
		if (Instance == null) {
			Instance = this;
		}

		events = new Dictionary<string, List<Method>>();
	}

	public static EventsManager Instance { get; private set; }

	public delegate void Method (IEventArg arg);

	public Dictionary<string, List<Method>> events;

	public void RegisterEventHandler (string eventName, Method method)
	{
		if (!events.ContainsKey(eventName)) {
			events.Add(eventName, new List<Method>());
		}

		if (!events[eventName].Contains(method)) {
			events[eventName].Add(method);
		}
	}

	public void UnregisterEventHandler (string eventName, Method method)
	{
		if (events.ContainsKey(eventName) && events[eventName].Contains(method)) {
			events[eventName].Remove(method);
		}
	}

	public void ExecuteEvent (string eventName, IEventArg arg)
	{
		if (events.ContainsKey(eventName)) {
			// Count is re-read on each pass, so a handler added during dispatch is also called.
			for (int i = 0; i < events[eventName].Count; i++) {
				events[eventName][i](arg);
			}
		}
	}	
}
