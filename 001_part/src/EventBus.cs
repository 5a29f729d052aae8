/*
 * Keeps one combined delegate per message type in a static dictionary, which Subscribe and
 * Unsubscribe rebuild and Publish invokes in place.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Passes messages by their type from publishers to every subscriber of that type.
/// </summary>
public static class EventBus
{
    private static readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

    public static void Subscribe<T>(Action<T> handler)
    {
        handlers.TryGetValue(typeof(T), out Delegate current);
        // With no handler yet, Combine returns this handler; subscribing it twice makes it run
        // twice.
        handlers[typeof(T)] = Delegate.Combine(current, handler);
    }

    public static void Unsubscribe<T>(Action<T> handler)
    {
        if (handlers.TryGetValue(typeof(T), out Delegate current))
        {
            // Removing the last handler leaves null stored, which Publish skips.
            handlers[typeof(T)] = Delegate.Remove(current, handler);
        }
    }

    public static void Publish<T>(T message)
    {
        if (handlers.TryGetValue(typeof(T), out Delegate current))
        {
            (current as Action<T>)?.Invoke(message);
        }
    }
}
