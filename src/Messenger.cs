/*
 * A string-keyed event bus. Every variant, with zero to three arguments, reads and writes the one
 * MessengerInternal.eventTable, so each event name is tied to a single callback signature.
 * AddListener and RemoveListener combine or strip delegates under that name, and Broadcast invokes
 * what is stored there. The MessengerInternal hooks run before each change or broadcast and after
 * each removal.
 */
using System;
using System.Collections.Generic;

static public class Messenger {
	/// <summary>
	/// Copies the reference, not the dictionary, so all variants see the same entries.
	/// </summary>
	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

	static public void AddListener(string eventType, Callback handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		// The indexer read throws KeyNotFoundException for a missing key, so this line depends on
		// the entry existing once OnListenerAdding returns. Delegate.Combine with a null entry
		// yields just the handler, and adding the same handler twice makes it run twice.
		eventTable[eventType] = (Callback)Delegate.Combine((Callback)eventTable[eventType], handler);
	}

	static public void RemoveListener(string eventType, Callback handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);	
		// Delegate.Remove drops only the last matching occurrence and leaves null when the list
		// becomes empty.
		eventTable[eventType] = (Callback)Delegate.Remove((Callback)eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
	}
		
	static public void Broadcast(string eventType) {
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}

	static public void Broadcast(string eventType, MessengerMode mode) { 			
		MessengerInternal.OnBroadcasting(eventType, mode);

		Delegate d;
		// An unknown name does nothing here.
		if (eventTable.TryGetValue(eventType, out d)) {
			// as yields null both for a null entry and for a delegate of another signature, and
			// either case throws below.
			Callback callback = d as Callback;
			
			if (callback != null) {
				// Listeners run in the order they were added; if one throws, the rest are skipped.
				callback();
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}


/// <summary>
/// Each closed Messenger&lt;T&gt; is its own static class, but its eventTable points at the same
/// dictionary, so registering or broadcasting a name under another signature fails.
/// </summary>
static public class Messenger<T> {
	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
		
	static public void AddListener(string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T>)Delegate.Combine((Callback<T>)eventTable[eventType], handler);
	}

	static public void RemoveListener(string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T>)Delegate.Remove((Callback<T>)eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
	}
		
	static public void Broadcast(string eventType, T arg1) {
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}

	static public void Broadcast(string eventType, T arg1, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);


		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			// For example, "showBuy" registered as Callback<bool> is found by
			// Messenger<bool>.Broadcast, while the same name sent through Messenger<int> throws.
			Callback<T> callback = d as Callback<T>;
			
			if (callback != null) {
				callback(arg1);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}

static public class Messenger<T, U> {
	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
		
	static public void AddListener(string eventType, Callback<T, U> handler) {

		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U>)Delegate.Combine((Callback<T, U>)eventTable[eventType], handler);
	}
		
	static public void RemoveListener(string eventType, Callback<T, U> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);

		eventTable[eventType] = (Callback<T, U>)Delegate.Remove((Callback<T, U>)eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
	}
		
	static public void Broadcast(string eventType, T arg1, U arg2) {
		Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
	}

	static public void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);

		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			Callback<T, U> callback = d as Callback<T, U>;
			
			if (callback != null) {
				callback(arg1, arg2);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}

static public class Messenger<T, U, V> {
	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
		
	static public void AddListener(string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>)Delegate.Combine((Callback<T, U, V>)eventTable[eventType], handler);
	}
		
	static public void RemoveListener(string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>)Delegate.Remove((Callback<T, U, V>)eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
	}
		
	static public void Broadcast(string eventType, T arg1, U arg2, V arg3) {
		Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
	}

	static public void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);

		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			Callback<T, U, V> callback = d as Callback<T, U, V>;
			
			if (callback != null) {
				callback(arg1, arg2, arg3);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}			
		}
	}
}
