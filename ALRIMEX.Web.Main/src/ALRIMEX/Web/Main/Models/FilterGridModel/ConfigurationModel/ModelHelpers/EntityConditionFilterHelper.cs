/*
 * Supplies filter configuration for entity conditions, with its behavior switched by an
 * EntityConditionAdvancedType fixed at construction. InitConfig builds a FilterParametersHelper
 * for the shown entity type in that mode. The operator lookup and the add-to-OR-group flag both
 * depend on whether the mode is FilterOrConditionConstructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
	public class EntityConditionFilterHelper : FilterHelper
	{
		public EntityConditionFilterHelper()
			: this(EntityConditionAdvancedType.None)
		{
		}

		public EntityConditionFilterHelper(EntityConditionAdvancedType advancedType)
		{
			AdvancedType = advancedType;
		}

		protected EntityConditionAdvancedType AdvancedType { get; }

		protected override void InitConfig(EntityFilterParameters parameters, Type shownEntityType)
		{
			FilterStandardHelper = new FilterParametersHelper(shownEntityType, parameters, AdvancedType);
		}

		/// <summary>
		/// In FilterOrConditionConstructor mode, every call builds a fresh dictionary that copies
		/// each type's base operators with the Fake operator inserted ahead of them. Any other mode
		/// returns the shared base table itself. Add throws if a type's base operators already
		/// contain the Fake key.
		/// </summary>
		private static readonly Func<EntityConditionAdvancedType, IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>>
			_filterOperatorsByParamFunc = condAdvType =>
			{
				if (condAdvType == EntityConditionAdvancedType.FilterOrConditionConstructor)
				{
					var result = new Dictionary<string, IReadOnlyDictionary<string, string>>();
					foreach (var variable in GetBaseFilterOperatorsByType())
					{
						var operators = variable.Value.ToList();
						operators.Insert(0,
							new KeyValuePair<string, string>(FilterOperator.Fake.ToStringEnum(),
								LocalizationHelper.GetEnumElementCaption(FilterOperator.Fake)));

						var dict = new Dictionary<string, string>();
						foreach (var keyValuePair in operators)
						{
							dict.Add(keyValuePair.Key, keyValuePair.Value);
						}

						result.Add(variable.Key, dict);
					}

					return result;
				}

				return _baseFilterOperatorsByTypes.Value;
			};

		protected override IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> GetFilterOperatorsByTypes() =>
			_filterOperatorsByParamFunc(AdvancedType);

		protected override bool GetAddNewToOrGroupVal() => AdvancedType == EntityConditionAdvancedType.FilterOrConditionConstructor;
	}
}
