/*
 * Keeps a list of handlers per event key and calls them in order when that event is dispatched. A
 * handler either takes no argument or takes a CEvent. Integer IDs become their decimal string, so
 * ID 5 and the name "5" share one list. Every public overload ends in the private add, remove or
 * dispatch(string, object).
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventDispatcher : MonoBehaviour, IDispatcher {
	//事件名对应的监听列表, 无参数和带参数的都放在一起
	private Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();
	
	public void addEventListener(string eventName, EventHandlerFunction handler) {
		add(eventName, handler);
	}
	
	public void addEventListener(int eventID, EventHandlerFunction handler) {
		add(eventID.ToString(), handler);
	}
	
	public void addEventListener(string eventName, DataEventHandlerFunction handler) {
		add(eventName, handler);
	}
	
	public void addEventListener(int eventID, DataEventHandlerFunction handler) {
		add(eventID.ToString(), handler);
	}
	
	public void removeEventListener(string eventName, EventHandlerFunction handler) {
		remove(eventName, handler);
	}
	
	public void removeEventListener(int eventID, EventHandlerFunction handler) {
		remove(eventID.ToString(), handler);
	}
	
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) {
		remove(eventName, handler);
	}
	
	public void removeEventListener(int eventID, DataEventHandlerFunction handler) {
		remove(eventID.ToString(), handler);
	}
	
	public void dispatchEvent(int eventID) {
		dispatch(eventID.ToString(), null);
	}
	
	public void dispatchEvent(int eventID, object data) {
		dispatch(eventID.ToString(), data);
	}
	
	public void dispatchEvent(string eventName) {
		dispatch(eventName, null);
	}
	
	public void dispatchEvent(string eventName, object data) {
		dispatch(eventName, data);
	}
	
	public void dispatch(int eventID) {
		dispatch(eventID.ToString(), null);
	}
	
	public void dispatch(int eventID, object data) {
		dispatch(eventID.ToString(), data);
	}
	
	public void dispatch(string eventName) {
		dispatch(eventName, null);
	}
	
	/// <summary>
	/// The list is copied before the loop, so a handler may add or remove listeners of this event
	/// while it runs; the change shows at the next dispatch. Each data handler gets its own new
	/// CEvent, and its data is null when dispatched without any.
	/// </summary>
	public void dispatch(string eventName, object data) {
		if(!listeners.ContainsKey(eventName)) {
			return;
		}
		foreach(Delegate handler in listeners[eventName].ToArray()) {
			// Only the two handler types ever reach a list, because add is called only from the
			// addEventListener overloads, so whatever is not an EventHandlerFunction is a
			// DataEventHandlerFunction.
			if(handler is EventHandlerFunction) {
				(handler as EventHandlerFunction)();
			} else {
				(handler as DataEventHandlerFunction)(new CEvent(data));
			}
		}
	}
	
	public void clearEvents() {
		listeners.Clear();
	}
	
	/// <summary>
	/// There is no duplicate check: a handler added twice is called twice per dispatch, and each
	/// remove takes out one copy.
	/// </summary>
	private void add(string eventName, Delegate handler) {
		if(!listeners.ContainsKey(eventName)) {
			listeners.Add(eventName, new List<Delegate>());
		}
		listeners[eventName].Add(handler);
	}
	
	private void remove(string eventName, Delegate handler) {
		if(listeners.ContainsKey(eventName)) {
			listeners[eventName].Remove(handler);
		}
	}
}
