/*
 * Defines a per-id result callback for batch updates and a contract that lists changed property
 * names.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.SqlCommand;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.Tools;

namespace MiroLin.BL.BatchUpdate
{
	/// <summary>
	/// Only id is required, because the results dictionary and the entity wrapper both default to
	/// null.
	/// </summary>
	public delegate void AddBatchUpdateResultAction<TEntity, TId>(TId id, Dictionary<object, IReadOnlyCollection<IValidationResult>> results = null, EntityWithExtenders<TEntity, TId> entityWithExtenters = null)
			where TEntity : class, IEntity<TId>, new()
			where TId: System.IEquatable<TId>;

	public interface IBatchUpdate
	{
		IList<string> ChangedProperties { get; }
		void AddChangedProperty(string property);
	}
}
