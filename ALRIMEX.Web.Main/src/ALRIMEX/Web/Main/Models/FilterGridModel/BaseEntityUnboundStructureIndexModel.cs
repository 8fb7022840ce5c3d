/*
 * Supplies the fixed grid setup for listing structure records of type TEntityStructure that belong
 * to the root type TRootEntity, on top of the read-only model base. The view override adds three
 * columns (code, default flag and profile code) and sorts by code ascending. The filter override
 * keeps only rows whose entity path equals the registry id of TRootEntity and whose suffix equals
 * the suffix passed to the constructor. Both overrides throw ArgumentNullException when given a
 * null parameter object.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
	public class BaseEntityUnboundStructureIndexModel<TRootEntity, TEntityStructure> : BaseReadOnlyModel<TEntityStructure, long>
		where TEntityStructure : EntityUnboundStructureBase
	{
		#region ctor

		public BaseEntityUnboundStructureIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : 
			base(entityPathSuffix, contextDependentFilters) { }

		#endregion ctor

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView is null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}
			parametersView.AddColumn<TEntityStructure, long>(entity => entity.Code, null);
			parametersView.AddColumn<TEntityStructure, long>(entity => (object)entity.IsDefault, null);
			parametersView.AddColumn<TEntityStructure, long>(entity => (object)entity.Profile.Code, null);
			parametersView.AddSorting<TEntityStructure, long>(entity => entity.Code, OrderDirection.Asc);
		}

		protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters,
			EntityViewParameters viewParameters = null)
		{
			if (parameters is null)
			{
				throw new ArgumentNullException(nameof(parameters));
			}
			// EntityPath is compared against the root type's registry id in string form.
			var entityPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(TRootEntity));

			// Путь к родительскому элементу
			parameters.AddFilter<TEntityStructure, long>(step => step.EntityPath, FilterOperator.Equal, entityPath);
			parameters.AddFilter<TEntityStructure, long>(step => step.EntityPathSuffix, FilterOperator.Equal, EntityPathSuffix);
		}



	}

}
