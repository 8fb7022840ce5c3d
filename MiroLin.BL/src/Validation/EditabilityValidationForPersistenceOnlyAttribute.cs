/*
 * Class attribute that DefineEditability reads from the entity's runtime type: when its flag is
 * true, the editability check is skipped outside the ForBusinessLogicOnly context.
 */
using System;

namespace MiroLin.BL.Validation
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class EditabilityValidationForPersistenceOnlyAttribute : Attribute
	{
		/// <summary>
		/// The flag defaults to true, so the bare attribute already enables that skip.
		/// </summary>
		public EditabilityValidationForPersistenceOnlyAttribute(bool isValidateEditabilityForPersistenceOnly = true)
		{
			IsValidateEditabilityForPersistenceOnly = isValidateEditabilityForPersistenceOnly;
		}

		public bool IsValidateEditabilityForPersistenceOnly { get; }
	}
}
