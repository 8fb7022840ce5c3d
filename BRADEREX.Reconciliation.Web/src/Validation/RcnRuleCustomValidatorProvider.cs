/*
 * Registers the client-side validation rule for CriterionUniqueAttribute. It localizes the
 * attribute's message for the given language id and names the rule through ValidationType.
 */
using System;
using System.Web.Mvc;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL.Localization;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.Validation;

#pragma warning disable 1591

namespace BRADEREX.Reconciliation.Web.Validation
{
	public class RcnRuleCustomValidatorProvider : ICustomValidatorProvider
	{
		public void AddRules(RuleEmitterList<IRuleArgs> list)
		{
			// A null list throws before any rule is registered.
			if (list == null)
			{
				throw new ArgumentNullException(nameof(list));
			}

			// The value "criterionNameUnique" becomes the rule name the client script sees, so
			// renaming it here breaks the matching client validator.
			list.AddSingle<CriterionUniqueAttribute>((x, _, __, lid) =>
				new ModelClientValidationRule
				{
					ErrorMessage = x.GetLocalizedMessage(lid),
					ValidationType = "criterionNameUnique"
				});
		}
	}
}
