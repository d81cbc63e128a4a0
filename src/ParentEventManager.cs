using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Routes named events between the net handlers and the screens; a lazily created singleton.
/// Handlers run in the order they were added. A send works on a copy of the list, so a handler
/// may add or remove handlers; one removed during the send is not called.
/// </summary>
public class ParentEventManager
{
	public delegate void EventCallback(string eventName, string args);

	private static ParentEventManager instance;
	public static ParentEventManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ParentEventManager();
			}
			return instance;
		}
	}

	private Dictionary<string, List<EventCallback>> eventList = new Dictionary<string, List<EventCallback>>();

	public void AddEvent(string eventName, EventCallback callback)
	{
		if (!eventList.ContainsKey(eventName))
		{
			eventList.Add(eventName, new List<EventCallback>());
		}
		eventList[eventName].Add(callback);
	}

	public void RemoveEvent(string eventName, EventCallback callback)
	{
		if (eventList.ContainsKey(eventName))
		{
			eventList[eventName].Remove(callback);
		}
	}

	public void SendEvent(string eventName, string args)
	{
		if (!eventList.ContainsKey(eventName))
		{
			Debug.Log("no listener for event " + eventName);
			return;
		}
		List<EventCallback> callbacks = eventList[eventName];
		foreach (EventCallback callback in callbacks.ToArray())
		{
			if (callbacks.Contains(callback))
			{
				callback(eventName, args);
			}
		}
	}
}
