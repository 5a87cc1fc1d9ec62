// ConvenientLib: the maker's general helper library. A process-wide in-memory cache with expiry times.
using System;
using System.Collections.Concurrent;

namespace ConvenientLib.Caches
{
    public sealed class CacheManager
    {
        public static CacheManager Instance { get; } = new CacheManager();

        private readonly ConcurrentDictionary<string, (object Value, DateTimeOffset Expires)> _items = new ConcurrentDictionary<string, (object, DateTimeOffset)>();

        private CacheManager()
        {
        }

        /// <summary>Stores (or replaces) the value under key until absoluteExpiration.</summary>
        public void Add(string key, object value, DateTimeOffset absoluteExpiration)
        {
            _items[key] = (value, absoluteExpiration);
        }

        /// <summary>True with the value when key holds an unexpired value of type T; expired entries are dropped.</summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            value = default(T);
            if (!_items.TryGetValue(key, out var item)) return false;
            if (item.Expires <= DateTimeOffset.Now)
            {
                _items.TryRemove(key, out _);
                return false;
            }
            if (!(item.Value is T typed)) return item.Value == null && default(T) == null;
            value = typed;
            return true;
        }
    }
}
