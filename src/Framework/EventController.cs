/*
 * Keeps an array of handlers for each key and replaces the array on every add or remove instead of
 * changing it in place. Dispatch therefore walks a snapshot, and handlers may subscribe or
 * unsubscribe while an event is running. Adding the same delegate twice is ignored. Raising an
 * event calls parameterless Actions directly and every other handler through DynamicInvoke.
 */
using System;
using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// 事件中心: 按枚举键派发事件;带参数的事件按参数的实际类型调用监听者
    /// </summary>
    public class EventController<TKey> : SingleInstance<EventController<TKey>>
    {
        private readonly Dictionary<TKey, Delegate[]> events = new Dictionary<TKey, Delegate[]>();

        private void Add(TKey key, Delegate handler)
        {
            events.TryGetValue(key, out Delegate[] d);
            // Delegates are equal when they share method and target, so the same method on the
            // same object is not added twice.
            if (d != null && Array.IndexOf(d, handler) >= 0) return;
            events[key] = d == null ? new[] { handler } : new List<Delegate>(d) { handler }.ToArray();
        }

        private void Remove(TKey key, Delegate handler)
        {
            if (!events.TryGetValue(key, out Delegate[] list) || list == null) return;
            // Searches from the end and removes only the first match it finds.
            for (int i = list.Length - 1; i >= 0; i--)
            {
                if (list[i].Equals(handler))
                {
                    List<Delegate> rest = new List<Delegate>(list);
                    rest.RemoveAt(i);
                    // Removing the last handler stores null, which OnEvent treats as no handlers.
                    events[key] = rest.Count == 0 ? null : rest.ToArray();
                    return;
                }
            }
        }

        public void AddEvent(TKey key, Action handler) { Add(key, handler); }
        public void AddEvent<A>(TKey key, Action<A> handler) { Add(key, handler); }
        public void RemoveEvent(TKey key, Action handler) { Remove(key, handler); }
        public void RemoveEvent<A>(TKey key, Action<A> handler) { Remove(key, handler); }

        public void OnEvent(TKey key)
        {
            if (!events.TryGetValue(key, out Delegate[] d) || d == null) return;
            foreach (Delegate h in d)
            {
                // Parameterless handlers run directly; any other handler is invoked with null as
                // its single argument.
                if (h is Action a) a();
                else h.DynamicInvoke(new object[] { null });
            }
        }

        public void OnEvent<A>(TKey key, A arg)
        {
            if (!events.TryGetValue(key, out Delegate[] d) || d == null) return;
            foreach (Delegate h in d)
            {
                // A one-argument raise still calls parameterless handlers; for the rest,
                // DynamicInvoke throws if arg does not fit the handler's parameter type.
                if (h is Action a) a();
                else h.DynamicInvoke(arg);
            }
        }
    }
}
