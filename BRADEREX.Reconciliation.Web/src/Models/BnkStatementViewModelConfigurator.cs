using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Reconciliation.Web.Models
{
	/// <summary>
	/// Card of a bank statement entry, shared by the bank statement controllers; the fields take the
	/// conventional layout of the view model.
	/// </summary>
	public class BnkStatementViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<BnkStatementVM, long>
	{
	}
}
