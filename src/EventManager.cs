/*
 * The game's event bus, in two forms on one name. Typed events: RegisterEvent<T> adds a handler
 * for an event class and TriggerEvent sends an event object to the handlers of its class (the
 * dialogue stage's On*Event classes). Named events: AddListener/AddListenerOneArg<T> register
 * handlers for an event type value, RemoveListener* drop them and ProcEvent calls the
 * argumentless handlers of a type.
 */
using System;
using System.Collections.Generic;

public static class EventManager
{
	private static Dictionary<Type, Delegate> _typedEvents;
	private static readonly Dictionary<Enum, Delegate> _namedEvents = new Dictionary<Enum, Delegate>();

	public static void EnableInternals()
	{
		if (_typedEvents == null)
			_typedEvents = new Dictionary<Type, Delegate>();
	}

	public static void RegisterEvent<T>(Action<T> handler)
	{
		EnableInternals();
		_typedEvents.TryGetValue(typeof(T), out Delegate current);
		_typedEvents[typeof(T)] = Delegate.Combine(current, handler);
	}

	public static void TriggerEvent<T>(T evt)
	{
		EnableInternals();
		if (_typedEvents.TryGetValue(typeof(T), out Delegate handlers))
			((Action<T>)handlers)?.Invoke(evt);
	}

	public static void AddListener(Enum type, Action handler)
	{
		Add(type, handler);
	}

	public static void RemoveListener(Enum type, Action handler)
	{
		Remove(type, handler);
	}

	public static void AddListenerOneArg<T>(Enum type, Action<T> handler)
	{
		Add(type, handler);
	}

	public static void RemoveListenerOneArg<T>(Enum type, Action<T> handler)
	{
		Remove(type, handler);
	}

	public static void ProcEvent(Enum type)
	{
		if (_namedEvents.TryGetValue(type, out Delegate handlers))
		{
			foreach (Delegate handler in handlers.GetInvocationList())
			{
				if (handler is Action action)
					action();
			}
		}
	}

	private static void Add(Enum type, Delegate handler)
	{
		_namedEvents.TryGetValue(type, out Delegate current);
		_namedEvents[type] = Delegate.Combine(current, handler);
	}

	private static void Remove(Enum type, Delegate handler)
	{
		if (_namedEvents.TryGetValue(type, out Delegate current))
			_namedEvents[type] = Delegate.Remove(current, handler);
	}
}
