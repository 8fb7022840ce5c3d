/*
 * Extension methods that copy validation messages from a linked setup entity onto the current
 * constraint context. Each message is prefixed with SR.LinkedSetup, the entity's localized caption
 * and its code. The overloads differ in the input type, and only the InvalidMessage overload skips
 * blank messages.
 */
using System;
using System.Collections.Generic;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public static class ValidatorContextExt
	{
		public static void AddInvalidLinkedSetup(this IConstraintValidatorContext context, IEnumerable<IValidationResult> results, IEntityWithCode entity, string property = null)
		{
			if (results == null)
				throw new ArgumentNullException(nameof(results));
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			var setupClass = LocalizationHelper.GetEntityCaption(entity.GetTypeUnproxied());
			foreach (var resItem in results)
			{
				// For example, caption "Company", code "C1" and message "Country is mandatory"
				// give SR.LinkedSetup + " Company C1: Country is mandatory"; when the property is
				// blank, the message is added without a property name.
				var msg = SR.LinkedSetup + " " + setupClass + " " + entity.Code + ": " + resItem.Message;
				if (string.IsNullOrWhiteSpace(property))
					context.AddInvalid(msg);
				else
					context.AddInvalid(msg, property);
			}
		}
		public static void AddInvalidLinkedSetup(this IConstraintValidatorContext context, IEnumerable<InvalidMessage> results, IEntityWithCode entity, string property = null)
		{
			if (results == null)
				throw new ArgumentNullException(nameof(results));
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			var setupClass = LocalizationHelper.GetEntityCaption(entity.GetTypeUnproxied());
			foreach (var resItem in results)
			{
				if (!string.IsNullOrWhiteSpace(resItem.Message))
				{
					var msg = SR.LinkedSetup + " " + setupClass + " " + entity.Code + ": " + resItem.Message;
					if (string.IsNullOrWhiteSpace(property))
						context.AddInvalid(msg);
					else
						context.AddInvalid(msg, property);
				}
			}
		}

	}
}
