/*
 * Provides an abstract base for versioned group entities that carry a code, a description and a
 * set of member entities of type TEntityToGroup. The constraints tie members to the group's key
 * type: group and members both use the same TId, which must implement IEquatable<TId>. A concrete
 * group only has to choose the member type and key type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using BRADEREX.GeneralSetup.BL;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL
{
	#region Entity

		public abstract class GroupBase<TEntityToGroup, TId> : EntityVersioned<TId>, IEntityWithCode where TEntityToGroup: MiroLin.BL.EntityVersioned<TId> where TId: IEquatable<TId>
		{
			protected ISet<TEntityToGroup> _entities;
			protected MiroLin.BL.EventedSetWrapper<TEntityToGroup> _wrapedEntities;

		#region Constructors
		protected GroupBase()
		{
		}
		#endregion Constructors

		#region Own properties
		public virtual string Code {get; set; }

		public virtual string Description {get; set; }

		/// <summary>
		/// Virtual, like the other properties, because NHibernate overrides members in lazy-loading
		/// proxies and needs them overridable.
		/// </summary>
		public virtual ISet<TEntityToGroup> Entities { get; set; }
		#endregion Own properties
		}

	#endregion Entity
	}
