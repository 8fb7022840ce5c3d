/*
 * Records, for each entity object, which property paths are marked to skip XEye validation. Each
 * entity maps to its own set of PropertyPathInfo in a dictionary keyed by the entity, so keys
 * follow the entity's own equality. Every public call first runs CheckProp, which rejects null
 * arguments and creates an empty set for an unseen entity. Because of this, even a read through
 * HasProp leaves an entry behind for that entity.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MiroLin.BL.Validation
{
	public class EntityValidationXEYeContext
	{
		private System.Collections.Generic.Dictionary<object, System.Collections.Generic.HashSet<PropertyPathInfo>> Props2SkipXEYeValidation { get; } = 
			new System.Collections.Generic.Dictionary<object, System.Collections.Generic.HashSet<PropertyPathInfo>>();

		public bool AddProp(object entity, PropertyPathInfo propInfo)
		{
			// The && stops at HasProp, which also creates the entity's set, so the indexer that
			// follows cannot miss. When the path is already present the result is false and
			// nothing changes.
			return !this.HasProp(entity, propInfo) && this.Props2SkipXEYeValidation[entity].Add(propInfo);
		}

		public bool RemoveProp(object entity, PropertyPathInfo propInfo)
		{
			// Returns false when the path was never added, without indexing the set.
			return this.HasProp(entity, propInfo) && this.Props2SkipXEYeValidation[entity].Remove(propInfo);
		}

		public bool HasProp(object entity, PropertyInfo propInfo)
		{
			this.CheckProp(entity, propInfo);
			// The PropertyInfo is wrapped in a new PropertyPathInfo, so it matches only a stored
			// path that the set's equality treats as the same.
			return this.Props2SkipXEYeValidation[entity].Contains(new PropertyPathInfo(propInfo));
		}

		public bool HasProp(object entity, PropertyPathInfo propInfo)
		{
			this.CheckProp(entity, propInfo);
			return this.Props2SkipXEYeValidation[entity].Contains(propInfo);
		}

		private void CheckProp(object entity, object propInfo)
		{
			if (propInfo == null)
				throw new ArgumentNullException(nameof(propInfo), nameof(EntityValidationXEYeContext));
			if (entity == null)
				throw new ArgumentNullException(nameof(entity), nameof(EntityValidationXEYeContext));
			if (!this.Props2SkipXEYeValidation.ContainsKey(entity))
				this.Props2SkipXEYeValidation.Add(entity, new System.Collections.Generic.HashSet<PropertyPathInfo>());
		}
	}
}
