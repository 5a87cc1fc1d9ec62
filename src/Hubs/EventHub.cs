/*
 * An in-memory publish/subscribe hub. Handlers are stored by owner object, then by argument type.
 */
using System;
using System.Collections.Generic;

namespace lanviNix.Hubs;
public class EventHub : IEventHub
{
    private readonly Dictionary<object, Dictionary<Type, List<Delegate>>> _dict = new();

    /// <summary>
    /// The same owner can register several handlers for one type, and all of them run.
    /// </summary>
    public void Register<TArgs>(object keyObj, Action<TArgs> action)
    {
        if (!_dict.ContainsKey(keyObj))
        {
            var newDict1 = new Dictionary<Type, List<Delegate>>();
            _dict[keyObj] = newDict1;
        }

        Type eventType = typeof(TArgs);
        if (!_dict[keyObj].ContainsKey(eventType))
        {
            var newList = new List<Delegate>();
            _dict[keyObj][eventType] = newList;
        }

        _dict[keyObj][eventType].Add(action);
    }

    /// <summary>
    /// Removes every handler of type TArgs for the owner. It drops the owner once it has no types
    /// left.
    /// </summary>
    public void Unregister<TArgs>(object keyObj)
    {
        if (_dict.ContainsKey(keyObj))
        {
            Type eventType = typeof(TArgs);
            if (_dict[keyObj].ContainsKey(eventType))
            {
                _dict[keyObj].Remove(eventType);
                if (_dict[keyObj].Count == 0)
                {
                    _dict.Remove(keyObj);
                }
            }
        }
    }

    /// <summary>
    /// Matching uses the exact static type TArgs. Notifying with a CallerToTClickData does not
    /// reach handlers registered for TClickCallerInfo.
    /// </summary>
    public void Notify<TArgs>(TArgs args)
    {
        var eventType = typeof(TArgs);

        // Copies, so a handler may register or unregister (open or close a screen) meanwhile.
        foreach (var keyObj in new List<object>(_dict.Keys))
        {
            if (_dict.TryGetValue(keyObj, out var byType) && byType.ContainsKey(eventType))
            {
                // The cast holds because handlers are filed under typeof(TArgs) at registration.
                // ToArray lets a handler change its own list during the loop.
                foreach (Action<TArgs> item in byType[eventType].ToArray())
                {
                    item.Invoke(args);
                }
            }
        }
    }
}
