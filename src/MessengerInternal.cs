using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// Shared table and checks behind every Messenger arity.
/// </summary>
static public class MessengerInternal {
	static public Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	static public readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

	/// <summary>
	/// Creates the entry (null) if missing; throws if the entry holds another delegate type.
	/// </summary>
	static public void OnListenerAdding(string eventType, Delegate listenerBeingAdded) {
		if (!eventTable.ContainsKey(eventType)) {
			eventTable.Add(eventType, null);
		}

		Delegate d = eventTable[eventType];
		if (d != null && d.GetType() != listenerBeingAdded.GetType()) {
			throw new ListenerException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType(), listenerBeingAdded.GetType()));
		}
	}

	/// <summary>
	/// Throws unless the event has listeners of the same delegate type.
	/// </summary>
	static public void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved) {
		if (eventTable.ContainsKey(eventType)) {
			Delegate d = eventTable[eventType];

			if (d == null) {
				throw new ListenerException(string.Format("Attempting to remove listener for event type {0} but current listener is null.", eventType));
			} else if (d.GetType() != listenerBeingRemoved.GetType()) {
				throw new ListenerException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, d.GetType(), listenerBeingRemoved.GetType()));
			}
		} else {
			throw new ListenerException(string.Format("Attempting to remove listener but there are no listeners for event type {0}.", eventType));
		}
	}

	/// <summary>
	/// Drops the entry once its last listener is gone.
	/// </summary>
	static public void OnListenerRemoved(string eventType) {
		if (eventTable[eventType] == null) {
			eventTable.Remove(eventType);
		}
	}

	/// <summary>
	/// Only REQUIRE_LISTENER checks anything; a signature mismatch is found by the caller.
	/// </summary>
	static public void OnBroadcasting(string eventType, MessengerMode mode) {
		if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType)) {
			throw new BroadcastException(string.Format("Broadcasting message {0} but no listener found.", eventType));
		}
	}

	static public BroadcastException CreateBroadcastSignatureException(string eventType) {
		return new BroadcastException(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
	}

	public class BroadcastException : Exception {
		public BroadcastException(string msg)
			: base(msg) {
		}
	}

	public class ListenerException : Exception {
		public ListenerException(string msg)
			: base(msg) {
		}
	}
}
