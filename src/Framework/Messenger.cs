/*
 * Keeps one static table of combined handlers per event name; a dispatch calls every handler
 * registered under that name, in the order they were added.
 */
using System;
using System.Collections.Generic;

// 按事件名分发消息
public static class Messenger
{
    private static Dictionary<string, Delegate> sEventTable = new Dictionary<string, Delegate>();

    public static void AddEventListener<T>(string eventName, Action<T> handler)
    {
        Delegate existing;
        sEventTable.TryGetValue(eventName, out existing);
        // Combining with a missing entry gives just the handler. A handler added twice runs twice,
        // and adding an Action of another type under a used name makes Delegate.Combine throw.
        sEventTable[eventName] = Delegate.Combine(existing, handler);
    }

    public static void DispatchEvent<T>(string eventName, T arg)
    {
        Delegate handlers;
        if (sEventTable.TryGetValue(eventName, out handlers))
        {
            // If the stored handlers take a different type, the cast gives null and nothing runs.
            Action<T> action = handlers as Action<T>;
            if (action != null)
            {
                action(arg);
            }
        }
    }
}
