#nullable enable
using System;
using System.Collections.Generic;
using MiroLin.BL.UDF;

namespace MiroLin.BL
{
	/// <summary>
	/// Запись с возможностью динамического добавления расширений
	/// (для этого предка вычитываются не все связи при загрузке, только необходимые)
	/// Последнее означает, что свойства такой записи получаются лениво...
	/// БУДЬТЕ ВНИМАТЕЛЬНЫ К ПЕРЕГОНУ ТАКИХ ЗАПИСЕЙ ИЗ КОНТЕКСТА СОЗДАЮЩЕЙ ИХ СЕССИИ - все что в них не загружено - придется все равно вычитывать из базы
	/// </summary>
	public class EntityWithExtendersLazy<TEntity, TId> :
		EntityWithExtenders<TEntity, TId>
		where TEntity : class, IEntity<TId>
		where TId : IEquatable<TId>
	{
		internal Action? ExtendersInit { get; set; }

		public override IDictionary<Type, IEntityExtender> Extenders
		{
			get
			{
				if (ExtendersInit == null)
					return base.Extenders;

				// Copy and clear the initializer before invoking it, so a re-entrant read of
				// Extenders during initialization returns the base value instead of running it
				// again.
				var localExtendersInit = ExtendersInit;
				ExtendersInit = null;
				localExtendersInit();
				return base.Extenders;
			}
		}
		
		internal Action? UdfInit { get; set; }

		public override ISet<IEntityUDFBase<TEntity, TId>> UDFs
		{
			get
			{
				if (UdfInit == null)
					return base.UDFs;

				// Cleared before the call, so the initializer runs at most once even if it throws
				// or reads UDFs itself.
				var localUdfInit = UdfInit;
				UdfInit = null;
				localUdfInit();
				return base.UDFs;
			}
		}
	}
}
