/*
 * Copies user-defined field values from a source collection into the UDF set of an
 * EntityWithExtenders. Both SetUdf overloads pass each source item to InitUdf. InitUdf finds the
 * destination entry with the same code by ordinal comparison, or creates one, and then overwrites
 * its Id, Ver and Value.
 */
namespace MiroLin.Web.ViewModels {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using MiroLin.BL;
	using MiroLin.BL.UDF;
	using MiroLin.Tech.BL.UDF;
	using MiroLin.Tools;

	public static class ViewEntityWithExtendersHelper {
		public static void SetUdf<TEntityDest, TId>(this EntityWithExtenders<TEntityDest, TId> dest,
			IReadOnlyCollection<IEntityUDF> sourceUDFs)
			where TEntityDest : class, IEntity<TId>, new () where TId : IEquatable<TId> {
			if(dest == null) {
				throw new ArgumentNullException(nameof(dest));
			}
			var destUDFs = dest.UDFs ?? new HashSet<IEntityUDFBase<TEntityDest, TId>>();
			if(sourceUDFs == null || !sourceUDFs.OfType<object>().Any()) {
				return;
			}
			foreach(var udf in sourceUDFs) {
				InitUdf(udf, destUDFs, dest.Entity);
			}
		}

		public static void SetUdf<TEntityDest, TEntitySrc, TId>(this EntityWithExtenders<TEntityDest, TId> dest, ISet<IEntityUDFBase<TEntitySrc, TId>> sourceUDFs)
			where TEntityDest : class, IEntity<TId> where TEntitySrc : IEntity<TId> where TId : IEquatable<TId> {
			if(dest == null) {
				throw new ArgumentNullException(nameof(dest));
			}
			var destUDFs = dest.UDFs ?? new HashSet<IEntityUDFBase<TEntityDest, TId>>();
			if(sourceUDFs != null && sourceUDFs.Count > 0) {
				foreach(var udf in sourceUDFs) {
					// Each source item is cast to IEntityUDF, so an element not implementing it
					// throws InvalidCastException.
					InitUdf((IEntityUDF)udf, destUDFs, dest.Entity);
				}
			} else {
				destUDFs.Clear();
			}
		}

		private static void InitUdf<TEntityDest, TId>(IEntityUDF udf, ISet<IEntityUDFBase<TEntityDest, TId>> udfs, TEntityDest entity)
			where TEntityDest : class, IEntity<TId> where TId : IEquatable<TId> {
			var code = udf.Code;
			IEntityUDFBase udfInService = udfs.FirstOrDefault(u => string.CompareOrdinal(u.Code, code) == 0);
			if(udfInService == null) {
				var udfType = udf.GetType();
				// A source already of the destination's EntityUDF type is recreated from its own
				// runtime type by its parameterless constructor. Any other source gets a plain
				// EntityUDF<TEntityDest, TId>.
				udfInService = udf is EntityUDF<TEntityDest, TId> ? (IEntityUDFBase)Activator.CreateInstance(udfType)
					: Activator.CreateInstance<EntityUDF<TEntityDest, TId>>();
				udfs.Add((EntityUDF<TEntityDest, TId>)udfInService);
			}
			// The Id pairs the source's definition with the destination entity, binding the copied
			// value to its new owner.
			udfInService.Id = new UdfId<UDFDef, TEntityDest>(udf.Def, entity);
			udfInService.Ver = udf.Ver;
			udfInService.Value = udf.Value;
		}
	}
}
