/*
 * Two AutoMapper and entity helpers: one tells a mapping to ignore destination members that have
 * no same-named source property, the other syncs one entity's set with another's by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoMapper;

namespace MiroLin.BL {
	public static class MapperHelperExt {
		public static IMappingExpression<TSource, TDestination> IgnoreAllNonExistingDestProps<TSource, TDestination>(this IMappingExpression<TSource, TDestination> expression) {
			if(expression == null) {
				throw new ArgumentNullException("expression");
			}
			var sourceType = typeof(TSource);
			foreach(var property in typeof(TDestination).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy)) {
				// Matches by name only; property types are not compared.
				if(sourceType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy) == null) {
					expression.ForMember(property.Name, opt => opt.Ignore());
				}
			}
			return expression;
		}

		/// <summary>
		/// Syncs dest's set to src's by Id: for dest {1,2} and src {2,3}, 1 is removed and src's 3
		/// added, while dest's own 2 stays.
		/// </summary>
		public static void MapSameCollection<TEntity, TCollectionEntity>(this TEntity src, TEntity dest, Func<TEntity, ISet<TCollectionEntity>> collectionFunc) where TCollectionEntity : IEntity {
			if(collectionFunc == null) {
				throw new ArgumentNullException("collectionFunc");
			}
			ISet<TCollectionEntity> destCollection = collectionFunc(dest);
			ISet<TCollectionEntity> srcCollection = collectionFunc(src);
			// Removals are collected first because removing from a set while enumerating it
			// throws.
			var deleted = new List<TCollectionEntity>();
			foreach(TCollectionEntity e in destCollection.Where(d => !srcCollection.Any(s => s.Id.Equals(d.Id)))) {
				deleted.Add(e);
			}
			foreach(TCollectionEntity entity in deleted) {
				destCollection.Remove(entity);
			}
			foreach(TCollectionEntity entity in srcCollection.Where(d => !destCollection.Any(s => s.Id.Equals(d.Id)))) {
				destCollection.Add(entity);
			}
		}
	}
}
