/*
 * Marks properties to be skipped, either unconditionally or through a condition evaluated with the
 * HtmlHelper and an object. SkipAttribute builds on ConditionalAttribute under the DO_SKIP key,
 * and IsToSkip asks IsSet about that key. The SetToSkip extensions add or remove the attribute on
 * a descriptor.
 */
using System;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	internal sealed class SkipAttribute : ConditionalAttribute
	{
		public const string DO_SKIP = "DoSkip";

		/// <summary>
		/// Key the base class works with; IsToSkip queries the same constant.
		/// </summary>
		protected override string AttributeName => DO_SKIP;

		public SkipAttribute(Func<HtmlHelper, object, bool> conditionFunc) : base(conditionFunc)
		{
		}

		public SkipAttribute(bool notSave) : base(notSave)
		{
		}

		public static bool IsToSkip(HtmlHelper helper, ModelMetadata property) => IsSet(helper, property, DO_SKIP);
	}

	public static class SkipPropertyDescriptor
	{
		public static PropertyMetadataDescriptor SetToSkip(
			this PropertyMetadataDescriptor propertyDescriptor,
			bool toSkip = true)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }

			// Passing false removes any SkipAttribute already on the descriptor instead of adding
			// a false one.
			if (toSkip) { propertyDescriptor.AddAttribute(new SkipAttribute(toSkip)); }
			else { propertyDescriptor.RemoveExistingAttribute<SkipAttribute>(); }

			return propertyDescriptor;
		}

		public static PropertyMetadataDescriptor SetToSkip(
			this PropertyMetadataDescriptor propDesc,
			Func<HtmlHelper, object, bool> conditionFunc,
			ConditionalFunctionUsage conditionalFunctionUsage = ConditionalFunctionUsage.Or)
		{
			// The conditional overload hands AddConditionalAttribute a factory for a new
			// SkipAttribute, the condition itself and the combination mode, which defaults to Or.
			propDesc.AddConditionalAttribute(() => new SkipAttribute(conditionFunc),
				conditionFunc, conditionalFunctionUsage);
			return propDesc;
		}
	}
}
