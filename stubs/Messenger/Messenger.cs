// Stand-in for the Messenger event hub: named events with 0 to 5 arguments; a broadcast nobody listens to does nothing.
// The Callback delegates live in the game's own code, so handlers come in as any delegate of the right shape.
using System;
using System.Collections.Generic;

public static class Messenger
{
    static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    static D As<D>(Delegate handler) where D : Delegate
    {
        return handler as D ?? (D)Delegate.CreateDelegate(typeof(D), handler.Target, handler.Method);
    }

    internal static void Add<D>(string eventType, Delegate handler) where D : Delegate
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        eventTable[eventType] = Delegate.Combine(d, As<D>(handler));
    }

    internal static void Remove<D>(string eventType, Delegate handler) where D : Delegate
    {
        Delegate d;
        // Removing a listener from an event that has none returns quietly in this stub, while the
        // library's Messenger throws a ListenerException for an event type it does not know.
        if (!eventTable.TryGetValue(eventType, out d)) return;
        d = Delegate.Remove(d, As<D>(handler));
        if (d == null) eventTable.Remove(eventType);
        else eventTable[eventType] = d;
    }

    internal static D Get<D>(string eventType) where D : Delegate
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        return d as D;
    }

    // Forgets every listener.
    public static void Cleanup()
    {
        eventTable.Clear();
    }

    public static void AddListener(string eventType, Delegate handler) { Add<Action>(eventType, handler); }
    public static void RemoveListener(string eventType, Delegate handler) { Remove<Action>(eventType, handler); }
    public static void Broadcast(string eventType) { Get<Action>(eventType)?.Invoke(); }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Delegate handler) { Messenger.Add<Action<T>>(eventType, handler); }
    public static void RemoveListener(string eventType, Delegate handler) { Messenger.Remove<Action<T>>(eventType, handler); }
    public static void Broadcast(string eventType, T arg1) { Messenger.Get<Action<T>>(eventType)?.Invoke(arg1); }
}

public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Delegate handler) { Messenger.Add<Action<T, U>>(eventType, handler); }
    public static void RemoveListener(string eventType, Delegate handler) { Messenger.Remove<Action<T, U>>(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2) { Messenger.Get<Action<T, U>>(eventType)?.Invoke(arg1, arg2); }
}

public static class Messenger<T, U, V>
{
    public static void AddListener(string eventType, Delegate handler) { Messenger.Add<Action<T, U, V>>(eventType, handler); }
    public static void RemoveListener(string eventType, Delegate handler) { Messenger.Remove<Action<T, U, V>>(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3) { Messenger.Get<Action<T, U, V>>(eventType)?.Invoke(arg1, arg2, arg3); }
}

public static class Messenger<T, U, V, K>
{
    public static void AddListener(string eventType, Delegate handler) { Messenger.Add<Action<T, U, V, K>>(eventType, handler); }
    public static void RemoveListener(string eventType, Delegate handler) { Messenger.Remove<Action<T, U, V, K>>(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, K arg4) { Messenger.Get<Action<T, U, V, K>>(eventType)?.Invoke(arg1, arg2, arg3, arg4); }
}

public static class Messenger<T, U, V, K, Z>
{
    public static void AddListener(string eventType, Delegate handler) { Messenger.Add<Action<T, U, V, K, Z>>(eventType, handler); }
    public static void RemoveListener(string eventType, Delegate handler) { Messenger.Remove<Action<T, U, V, K, Z>>(eventType, handler); }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, K arg4, Z arg5) { Messenger.Get<Action<T, U, V, K, Z>>(eventType)?.Invoke(arg1, arg2, arg3, arg4, arg5); }
}
