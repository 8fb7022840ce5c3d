/*
 * Defines the credit-line report filter entity, its NHibernate mapping under the table name CRLNF,
 * its validator and its tree comparer. The filter gets all its criteria from
 * CreditLinePortletFilterBase. The mapper passes only the table name to the base map, which builds
 * the collection table names from it. The validator adds two instance rules: the selected
 * sub-categories must match at least one selected category, and within each validity period the To
 * date must not be earlier than the From date.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using FastEnumUtility;
using NHibernate.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using RALRENEX.BL.Data;
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;

#endregion

namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
	[DisplayResource(typeof(SR))]
	[ClassId("9CFC6249-FDAB-4FA3-B405-1836138AA857")]
	[EntityCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, 31)]
	public class CreditLineReportFilter
		: CreditLinePortletFilterBase<DiCreditLineRights>
	{
		/// <summary>
		/// Binds the filter to the "DiCreditLinePortlet" path suffix and to PaymentScheduleBase as
		/// master entity, both passed unchanged to the base constructor.
		/// </summary>
		public CreditLineReportFilter()
			: base("DiCreditLinePortlet", typeof(PaymentScheduleBase))
		 {}
	}

	public class CreditLineReportFilterNhibMapper
		: CreditLinePortletFilterBaseNhibMap
		<CreditLineReportFilter, DiCreditLineRights>
	{
		/// <summary>
		/// The base map appends a suffix to this name for each collection table, for example
		/// CRLNF_2CMP for Companies.
		/// </summary>
		private const string _TABLE_NAME = "CRLNF";
		public CreditLineReportFilterNhibMapper() : base(_TABLE_NAME) { }
	}
	
	public class DiCreditLinesValidator
		: BaseSettingParametersValidator<CreditLineReportFilter>
	{
		/// <summary>
		/// Returns false and records an error on the To property only when both strings convert to
		/// dates and To is strictly earlier than From; equal dates, a single missing bound, or both
		/// bounds null all pass. The message arguments are the localized To label, then the
		/// localized From label, then the lowercased comparison word.
		/// </summary>
		private static bool ValidateDatePeriod(
			  NHibernate.Validator.Engine.IConstraintValidatorContext validatorContext
			, string dateFrom
			, string dateTo
			, System.Linq.Expressions.Expression<Func<CreditLineReportFilter, string>> dateFromExpr
			, System.Linq.Expressions.Expression<Func<CreditLineReportFilter, string>> dateToExpr
			, string dateFromLocalized
			, string dateToLocalized)
		{
			var isValid = true;

			// With both bounds empty there is nothing to compare, so the conversion is skipped.
			if (dateFrom == null && dateTo == null)
				return true;
				
			DateTime? dFrom
				= (DateTime?) new FilterParameterConverter(typeof(DateTime?))
					.ConvertValue(dateFrom);
			DateTime? dTo
				= (DateTime?) new FilterParameterConverter(typeof(DateTime?))
					.ConvertValue(dateTo);

			if (dFrom.HasValue && dTo.HasValue && dTo < dFrom)
			{
				isValid = false;
				validatorContext.AddInvalid(
					string.Format(Cult.Inv()
						, MiroLin.BL.SR.Shouldbe
						, dateToLocalized
						, dateFromLocalized
						, MiroLin.BL.SR.GreaterThanOrEqual.ToLowerInvariant())
					, dateToExpr
				);
			}
			return isValid;
		}

		public DiCreditLinesValidator()
		{
			ValidateInstance.By((filter, validatorContext) =>
				{
					//not all the categories selected but some sub-category selected, then ignore it:
					if (filter.Categories.Count == 0
						|| filter.SubCategories.Count == 0)
					{
						return true; //its valid
					}

					// Maps each distinct selected category to its sub-categories through
					// _parseCategoryToSubCategory; a single overlap is enough. Example: Categories
					// {Financing, Investment} with SubCategories {TermDeposit} passes through
					// Investment, while Categories {Financing} alone fails. Every selected
					// category must be a key of the dictionary, since its indexer throws for any
					// other value.
					var isCorrespondVal = filter.Categories
						.Distinct()
						.SelectMany(x => _parseCategoryToSubCategory[x])
						.Intersect(filter.SubCategories)
						.Any();

					if (isCorrespondVal)
					{
						return true;//its valid
					}

					validatorContext.AddInvalid(
						string.Format(Cult.Inv()
							, SR.ValidationSelectedValuesNotCorrespondingto
							, SR.SubCategories, SR.Categories));
					return false;//invalid
				})
				.WithTags(_tagsForQfValidation);

			ValidateInstance.By((filter, validatorContext) =>
				{
					// The && short-circuits, so the end period is checked, and can add its own
					// error, only when the start period is valid.
					return ValidateDatePeriod(validatorContext,
						filter.StartValidityPeriodFrom,
						filter.StartValidityPeriodTo,
						x => x.StartValidityPeriodFrom,
						x => x.StartValidityPeriodTo,
						SR.TrnStartDateFromDate,
						SR.TrnStartDateToDate)
					 && ValidateDatePeriod(validatorContext,
						filter.EndValidityPeriodFrom,
						filter.EndValidityPeriodTo,
						x => x.EndValidityPeriodFrom,
						x => x.EndValidityPeriodTo,
						SR.TrnEndDateFromDate,
						SR.TrnEndDateToDate);
				})
				.WithTags(_tagsForQfValidation);
		}

		/// <summary>
		/// Allowed sub-categories for each category; Financing and Investment are the only keys.
		/// </summary>
		private readonly Dictionary<DITransactionCategory, IReadOnlyCollection<DITransactionSubCategory>>
			_parseCategoryToSubCategory = new Dictionary
			<DITransactionCategory, IReadOnlyCollection<DITransactionSubCategory>>
			{
				{
					DITransactionCategory.Financing,
					new []
						{
							DITransactionSubCategory.StraightLoan,
							DITransactionSubCategory.TermBorrowing,
							DITransactionSubCategory.Discount,
							DITransactionSubCategory.BondCredit
						}
				},
				{
					DITransactionCategory.Investment,
					new []{DITransactionSubCategory.TermDeposit,
						DITransactionSubCategory.TermLoan}
				}
			};
	}

	public class CreditLineReportFilterTreeComparer
		: BaseEntityFilterParametersTreeComparer
			<CreditLineReportFilter>
	{
		public CreditLineReportFilterTreeComparer()
		{ }
	}

}
