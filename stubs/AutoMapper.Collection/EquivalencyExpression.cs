// Stand-in for AutoMapper.Collection: EqualityComparison on a type map, and the collection mapper that uses it
// to update a destination collection in place (matched items mapped onto, new ones added, unmatched ones removed).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace AutoMapper.EquivalencyExpression
{
    public static class EquivalentExpressions
    {
        /// <summary>
        /// This stub keeps one process-wide comparison per source/destination type pair, so a later
        /// EqualityComparison for the same pair replaces the earlier one in every mapper
        /// configuration. AutoMapper.Collection instead keeps each comparison with the
        /// configuration that declared it.
        /// </summary>
        private static readonly ConcurrentDictionary<TypePair, Delegate> _comparisons = new ConcurrentDictionary<TypePair, Delegate>();

        /// <summary>Source and destination items for which the expression is true are the same item.</summary>
        public static IMappingExpression<TSource, TDestination> EqualityComparison<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> mappingExpression, Expression<Func<TSource, TDestination, bool>> equivalentExpression)
        {
            _comparisons[new TypePair(typeof(TSource), typeof(TDestination))] = equivalentExpression.Compile();
            return mappingExpression;
        }

        /// <summary>Maps collections whose item types have an EqualityComparison with <see cref="EquivalentCollectionMapper"/>.</summary>
        public static void AddCollectionMappers(this IMapperConfigurationExpression cfg) => cfg.Mappers.Insert(0, new EquivalentCollectionMapper());

        internal static Func<TSource, TDestination, bool> GetComparison<TSource, TDestination>() =>
            _comparisons.TryGetValue(new TypePair(typeof(TSource), typeof(TDestination)), out var d) ? (Func<TSource, TDestination, bool>)d : null;

        internal static bool HasComparison(Type source, Type destination) => _comparisons.ContainsKey(new TypePair(source, destination));
    }

    public class EquivalentCollectionMapper : IObjectMapper
    {
        public bool IsMatch(TypePair context)
        {
            var src = ItemType(context.SourceType);
            var dest = ItemType(context.DestinationType);
            return src != null && dest != null && !context.DestinationType.IsArray
                && typeof(ICollection<>).MakeGenericType(dest).IsAssignableFrom(context.DestinationType)
                && EquivalentExpressions.HasComparison(src, dest);
        }

        public Expression MapExpression(IConfigurationProvider configurationProvider, ProfileMap profileMap, IMemberMap memberMap,
            Expression sourceExpression, Expression destExpression, Expression contextExpression)
        {
            var method = typeof(EquivalentCollectionMapper).GetMethod(nameof(Map))
                .MakeGenericMethod(ItemType(sourceExpression.Type), ItemType(destExpression.Type), destExpression.Type);
            return Expression.Call(method, sourceExpression, destExpression, contextExpression);
        }

        public static TCollection Map<TSourceItem, TDestItem, TCollection>(IEnumerable<TSourceItem> source, TCollection destination, ResolutionContext context)
            where TCollection : class, ICollection<TDestItem>
        {
            if (source == null)
                return destination;
            if (destination == null)
                destination = (TCollection)(typeof(TCollection).IsInterface
                    ? (typeof(TCollection).IsAssignableFrom(typeof(List<TDestItem>)) ? (object)new List<TDestItem>() : new HashSet<TDestItem>())
                    : Activator.CreateInstance(typeof(TCollection)));
            var equals = EquivalentExpressions.GetComparison<TSourceItem, TDestItem>();
            var unmatched = destination.ToList();
            foreach (var item in source)
            {
                var match = unmatched.FirstOrDefault(d => equals(item, d));
                if (match != null)
                {
                    unmatched.Remove(match);
                    context.Mapper.Map(item, match);
                }
                else
                    destination.Add(context.Mapper.Map<TSourceItem, TDestItem>(item));
            }
            foreach (var item in unmatched)
                destination.Remove(item);
            return destination;
        }

        private static Type ItemType(Type t) =>
            t == typeof(string) ? null
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? t.GetGenericArguments()[0]
            : t.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
    }
}
