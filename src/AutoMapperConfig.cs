/*
 * Maps single objects and sequences from one type to another with AutoMapper. The first call for a
 * given (source, destination) type pair builds a mapper that knows only that pair's map. The
 * mapper is stored in a static concurrent dictionary, and later calls for the same pair reuse it
 * without building a new configuration. Both methods look up the same key, so they share one
 * cached mapper per pair.
 */
namespace lanviNix
{
    using AutoMapper;
    using cspCalculateStructure;
    using Dapper;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.SuperGrid;
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    [StandardModule]
    public sealed class AutoMapperConfig
    {
        /// <summary>
        /// Keyed by (source type, destination type) and shared by MapSingle and MapEnumerable, so
        /// whichever runs first for a pair creates the mapper both reuse.
        /// </summary>
        private static readonly ConcurrentDictionary<ValueTuple<Type, Type>, IMapper> _mapperCache = new ConcurrentDictionary<ValueTuple<Type, Type>, IMapper>();

        public static TDestination MapSingle<TSource, TDestination>(TSource source)
        {
            ValueTuple<Type, Type> key = new ValueTuple<Type, Type>(typeof(TSource), typeof(TDestination));
            // Runs only on a cache miss; when first calls race, GetOrAdd may run it more than once
            // but keeps just one mapper.
            Func<IMapper> valueFactory = () => new MapperConfiguration(delegate (IMapperConfigurationExpression cfg) {
                cfg.CreateMap<TSource, TDestination>();
            }).CreateMapper();
            return _mapperCache.GetOrAdd(key, _ => valueFactory()).Map<TDestination>(source);
        }

        public static IEnumerable<TDestination> MapEnumerable<TSource, TDestination>(IEnumerable<TSource> sourceArray)
        {
            ValueTuple<Type, Type> key = new ValueTuple<Type, Type>(typeof(TSource), typeof(TDestination));
            Func<IMapper> valueFactory = () => new MapperConfiguration(delegate (IMapperConfigurationExpression cfg) {
                cfg.CreateMap<TSource, TDestination>();
            }).CreateMapper();
            // AutoMapper maps the sequence element by element using the pair's map, so no separate
            // collection map is registered.
            return _mapperCache.GetOrAdd(key, _ => valueFactory()).Map<IEnumerable<TDestination>>(sourceArray);
        }
    }
}
