/*
 * Adjusts an AutoMapper profile for entities that carry warnings after the profile is initialized.
 */
using System;
using System.Linq.Expressions;
using AutoMapper;
using MiroLin.Tools;
using MiroLin.BL.AutoMapper;

namespace MiroLin.BL.Validation
{
	public class EntityWithWarningsProfileExtension<TEntity, TId, TDestination, TEntityFunctionalExtension>
		: ProfileExtensionBase<TEntity, TId, TDestination, TEntityFunctionalExtension>
		where TEntity : IEntity<TId>, IEntityWithWarnings
		where TEntityFunctionalExtension : IEntityFunctionalExtension<TEntity, TId>
	{
		public override void OnAfterInitialize(ProfileBase<TEntity, TDestination> profile)
		{
			if (profile == null) throw new ArgumentNullException("profile");
			// When the destination type has no HasWarnings of its own, the mapping back to the
			// entity ignores that member. The cast always holds because TEntity must implement
			// IEntityWithWarnings.
			if (!typeof(TDestination).IsImplementInterface(typeof(IEntityWithWarnings)))
				profile
					.MapDestToSource
						.ForMember(e => ((IEntityWithWarnings) e).HasWarnings, opt => opt.Ignore());
		}
	}
}
