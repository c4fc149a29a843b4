using System;
using System.Collections.Generic;
using AutoMapper.Configuration;

namespace AutoMapper
{
    /// <summary>
    /// The static mapper API the code calls (AutoMapper before 5.0: Mapper.CreateMap / Mapper.Map),
    /// kept on top of the served AutoMapper 10.1.1. Maps are collected in one configuration; it is
    /// built again on the first Map after a new map was added. A repeated CreateMap for the same
    /// pair of types keeps the first map (callers register their maps on every construction).
    /// Internal, so that it only replaces AutoMapper.Mapper inside this assembly.
    /// </summary>
    internal static class Mapper
    {
        private static readonly object sync = new object();
        private static readonly MapperConfigurationExpression configuration = new MapperConfigurationExpression();
        private static readonly HashSet<Tuple<Type, Type>> registered = new HashSet<Tuple<Type, Type>>();
        private static IMapper mapper;

        public static IMappingExpression<TSource, TDestination> CreateMap<TSource, TDestination>()
        {
            lock (sync)
            {
                if (!registered.Add(Tuple.Create(typeof(TSource), typeof(TDestination))))
                {
                    // Already mapped: the options chained by the caller go to a throw-away map.
                    return new MapperConfigurationExpression().CreateMap<TSource, TDestination>();
                }
                mapper = null;
                return configuration.CreateMap<TSource, TDestination>();
            }
        }

        public static TDestination Map<TDestination>(object source)
        {
            return Current.Map<TDestination>(source);
        }

        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            return Current.Map<TSource, TDestination>(source);
        }

        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return Current.Map(source, destination);
        }

        public static object Map(object source, Type sourceType, Type destinationType)
        {
            return Current.Map(source, sourceType, destinationType);
        }

        private static IMapper Current
        {
            get
            {
                lock (sync)
                {
                    return mapper ?? (mapper = new MapperConfiguration(configuration).CreateMapper());
                }
            }
        }
    }
}
