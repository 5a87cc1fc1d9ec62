/*
 * Declares a typed publish/subscribe hub: handlers register per argument type under a key object,
 * and Unregister takes that same key and type argument.
 */
using System;

namespace lanviNix.Hubs
{
    public interface IEventHub
    {
        void Notify<TArgs>(TArgs args);
        void Register<TArgs>(object keyObj, Action<TArgs> action);
        void Unregister<TArgs>(object keyObj);
    }
}
