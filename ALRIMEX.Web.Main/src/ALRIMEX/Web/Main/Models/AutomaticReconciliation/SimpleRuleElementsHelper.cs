/*
 * Works out the value type of a simple rule element and converts a filter's right-hand value to
 * that type. GetElementType prefers a free function's ReturnType parameter, then a function's own
 * return type, then the type at the element's property path.
 */
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System;
using System.Linq;
using MiroLin.BL;

namespace ALRIMEX.Web.Main.Models.AutomaticReconciliation
{
	public static class SimpleRuleElementsHelper
	{
		/// <summary>
		/// True for Ent1 elements only under Ent2Cancellation, and for other elements under
		/// Reconciliation or Ent2Cancellation.
		/// </summary>
		public static bool IsGlPropertyPath(RuleType ruleType, ISimpleRuleElements element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			return element.IsEnt1 && ruleType == RuleType.Ent2Cancellation || !element.IsEnt1 && (ruleType == RuleType.Reconciliation || ruleType == RuleType.Ent2Cancellation);
		}

		public static Type GetElementType(ISimpleRuleElements element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			string path = string.IsNullOrWhiteSpace(element.Ent1PropertyPath) ? element.Ent2PropertyPath : element.Ent1PropertyPath;
			if (element.Func?.IsFree ?? false)
			{
				if (element.Func.Params.First(p => p.Type == typeof(ReturnType)).Value == null)
				{
					return typeof(string);
				}
				// The ReturnType value is read as a System type name, so Int32 gives System.Int32;
				// a name that does not resolve gives null.
				return Type.GetType("System." + element.Func.Params.First(p => p.Type == typeof(ReturnType)).Value);
			}
			if (element.Func != null && String.CompareOrdinal(element.Func.ReturnTypeStr, "propertypath") != 0)
			{
				return element.Func.RetType;
			}
			if (!string.IsNullOrWhiteSpace(path))
			{
				return new PropertyPathInfo(path).PropertyType;
			}
			return null;
		}

		public static object GetFilterValue(FilterV filter)
		{
			Type type = GetElementType(filter);
			if (type == null)
			{
				// An undeterminable type yields typeof(object), a Type instance rather than null.
				return typeof(object);
			}
			var rightHandValue = filter.RightHandValue;
			if (type.IsEnum)
			{
				return Enum.Parse(type, (string)rightHandValue);
			}

			// A blank string maps to the type's default; any other value, null included, goes to
			// ChangeTypeAndNullable.
			if (!(rightHandValue is string stringValue && String.IsNullOrWhiteSpace(stringValue)))
			{
				return type.ChangeTypeAndNullable(rightHandValue);
			}
			return type.GetDefault();
		}
	}
}
