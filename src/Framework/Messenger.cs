/*
 * Keeps one multicast delegate per message name in a static table. A new listener is combined with
 * the existing delegate only if its delegate type matches; otherwise Add throws. Removal uses
 * Delegate.Remove. Broadcasting fetches the delegate as the expected Action type and invokes the
 * listeners in the order they were added. A name with no listeners does nothing, and a broadcast
 * whose argument types differ from the listeners' throws.
 */
using System;
using System.Collections.Generic;

namespace GameFrameWork
{
    /// <summary>
    /// 消息中心: 按字符串广播消息,监听者的参数类型须与广播一致;无人监听的消息被忽略
    /// </summary>
    public static class Messenger
    {
        private static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

        private static void Add(string eventType, Delegate handler)
        {
            eventTable.TryGetValue(eventType, out Delegate d);
            // e.g. adding an Action<camp> to a name that already has an Action<bool> listener
            // throws.
            if (d != null && d.GetType() != handler.GetType())
                throw new Exception("Messenger: " + eventType + " 的监听者类型不一致 " + d.GetType().Name + " / " + handler.GetType().Name);
            // Combining with a null d returns handler itself, so the first listener needs no
            // special case.
            eventTable[eventType] = Delegate.Combine(d, handler);
        }

        private static void Remove(string eventType, Delegate handler)
        {
            // After the last listener is removed, the entry holds null, which Get treats as no
            // listeners.
            if (eventTable.TryGetValue(eventType, out Delegate d)) eventTable[eventType] = Delegate.Remove(d, handler);
        }

        private static T Get<T>(string eventType) where T : Delegate
        {
            if (!eventTable.TryGetValue(eventType, out Delegate d) || d == null) return null;
            // The as-cast fails when the broadcast's Action type differs from the registered one,
            // e.g. broadcasting a bool to Action<camp> listeners, and then throws.
            return d as T ?? throw new Exception("Messenger: " + eventType + " 广播的类型与监听者不一致 " + d.GetType().Name);
        }

        public static void AddListener(string eventType, Action handler) { Add(eventType, handler); }
        public static void AddListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }
        public static void AddListener<T, U>(string eventType, Action<T, U> handler) { Add(eventType, handler); }
        public static void AddListener<T, U, V>(string eventType, Action<T, U, V> handler) { Add(eventType, handler); }

        public static void RemoveListener(string eventType, Action handler) { Remove(eventType, handler); }
        public static void RemoveListener<T>(string eventType, Action<T> handler) { Remove(eventType, handler); }
        public static void RemoveListener<T, U>(string eventType, Action<T, U> handler) { Remove(eventType, handler); }
        public static void RemoveListener<T, U, V>(string eventType, Action<T, U, V> handler) { Remove(eventType, handler); }

        public static void Broadcast(string eventType) { Get<Action>(eventType)?.Invoke(); }
        public static void Broadcast<T>(string eventType, T arg1) { Get<Action<T>>(eventType)?.Invoke(arg1); }
        public static void Broadcast<T, U>(string eventType, T arg1, U arg2) { Get<Action<T, U>>(eventType)?.Invoke(arg1, arg2); }
        public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3) { Get<Action<T, U, V>>(eventType)?.Invoke(arg1, arg2, arg3); }
    }
}
