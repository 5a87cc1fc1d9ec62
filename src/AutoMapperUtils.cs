/*
 * Copies members of a source object onto an existing destination instance with AutoMapper. It
 * caches one mapper per type pair in its own static dictionary, separate from the one in
 * AutoMapperConfig.
 */
namespace lanviNix
{
    using AutoMapper;
    using System;
    using System.Collections.Concurrent;
    using System.Runtime.InteropServices;

    public class AutoMapperUtils
    {
        private static readonly ConcurrentDictionary<ValueTuple<Type, Type>, IMapper> _mapperCache = new ConcurrentDictionary<ValueTuple<Type, Type>, IMapper>();

        public static void Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            ValueTuple<Type, Type> key = new ValueTuple<Type, Type>(typeof(TSource), typeof(TDestination));
            Func<IMapper> valueFactory = () => new MapperConfiguration(delegate (IMapperConfigurationExpression cfg) {
                cfg.CreateMap<TSource, TDestination>();
            }).CreateMapper();
            // Writes into the caller's destination object instead of creating a new one, so that
            // object is updated in place.
            _mapperCache.GetOrAdd(key, _ => valueFactory()).Map<TSource, TDestination>(source, destination);
        }
    }
}
