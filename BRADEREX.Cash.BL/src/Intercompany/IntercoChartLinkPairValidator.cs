/*
 * Validates an intercompany link pair: Ccy, From and To must be set, and once all three are
 * present the instance rule checks that both accounts' master currencies match Ccy.
 */
namespace BRADEREX.Cash.BL.Intercompany
{
	using System.Linq.Expressions;
	using MiroLin.BL.Validation;

	public class IntercoChartLinkPairValidator: ValidationDefEx<IntercoChartLinkPair>
	{
		public IntercoChartLinkPairValidator()
		{
			Define(x => x.Ccy).NotNullable();
			Define(x => x.From).NotNullable();
			Define(x => x.To).NotNullable();

			ValidateInstance.By((pair, validationContext) =>
			{
				var isValid = true;

				// Returns valid when any side is missing, so the not-null rules above report that
				// case and the currency check never dereferences null.
				if (pair.From == null || pair.To == null || pair.Ccy == null)
					return isValid;

				// From, To and Ccy must all share one currency; any mismatch is reported on Ccy.
				if (pair.From.Master.Currency.Id != pair.To.Master.Currency.Id || pair.From.Master.Currency.Id != pair.Ccy.Id)
				{
					isValid = false;
					validationContext.AddInvalid<IntercoChartLinkPair, GeneralSetup.BL.Currency>(SR.ValidationErrPairCcyNotEqual, e => e.Ccy);
				}

				return isValid;
			});
		}
	}
}
