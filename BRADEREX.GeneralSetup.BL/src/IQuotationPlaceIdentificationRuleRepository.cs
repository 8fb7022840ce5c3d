/*
 * Declares an int-keyed repository of quotation place identification rules that returns a rule for
 * a given company account.
 */
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;

using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public interface IQuotationPlaceIdentificationRuleRepository : IRepositoryExtended<QuotationPlaceIdentificationRule, int>
	{
		QuotationPlaceIdentificationRule GetQuotationPlaceFromRules(AccountBaseCompany account);
    }
}
